/*
 * A marker attribute with no members, so it carries no data.
 */
using System;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels;

public class SynchronizedAttribute : Attribute { }
