using System;
using System.Collections.Generic;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels.Options
{
    /// <summary>
    /// The sections of the gap filling tool that are loaded on a message.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Each value equals its constant's name. Changing a value changes the key the section is
        /// matched by.
        /// </summary>
        public const string ModelingOptionsSection = "ModelingOptionsSection";
        public const string PredictionModelingOptionsSection = "PredictionModelingOptionsSection";
        public const string DestinationQsarOptionsSection = "DestinationQsarOptionsSection";
        public const string State = "State";
        public const string DataSourceOptionsSection = "DataSourceOptionsSection";
    }

    /// <summary>
    /// The names of the parameters of a compound's gap filling state.
    /// </summary>
    public static class NamesForCompoundGf
    {
        public const string ValueSrc = "ValueSrc";
        public const string SelectedCompounds = "SelectedCompounds";
        public const string ResultValue = "ResultValue";
    }

    /// <summary>
    /// The names of the parameters of a toolbox gap filling state.
    /// </summary>
    public static class NamesForToolboxGapFilling
    {
        public const string ResultOriginalUnit = "ResultOriginalUnit";
    }

    /// <summary>
    /// The names of the data contexts of the gap filling tool.
    /// </summary>
    public static class ConstantsDs
    {
        public const string DsDestinationQsarContext = "DestinationQsarContext";
    }

    /// <summary>
    /// The texts of the options' messages.
    /// </summary>
    public static class MessagesResources
    {
        public const string GF_0104_OptionsModulesLoader_ViewLoaderWarning = "The views turned on by an option are turned off while the recalculated equation is used.";
    }

    /// <summary>
    /// The titles of the descriptor selections.
    /// </summary>
    public static class DialogTitles
    {
        public const string DescriptorSelectionIAO = "Descriptor selection: assessment outcomes";
        public const string DescriptorSelectionUTC = "Descriptor selection: uncertainty codes";
    }

    /// <summary>
    /// The index of the data files: the file id each data id is kept under.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// A single shared index, so every caller sees the same mappings.
        /// </summary>
        public static FileIndex FileIndex { get; } = new FileIndex();
    }

    public class FileIndex
    {
        private readonly Dictionary<Guid, Guid> _files = new Dictionary<Guid, Guid>();

        /// <summary>
        /// Adding a data id a second time replaces the earlier file id instead of throwing.
        /// </summary>
        public void Add(Guid dataId, Guid fileId) => _files[dataId] = fileId;

        /// <summary>
        /// The file of the data id (the id itself when it is not indexed).
        /// </summary>
        public Guid Search(Guid dataId) => _files.TryGetValue(dataId, out var file) ? file : dataId;
    }
}
