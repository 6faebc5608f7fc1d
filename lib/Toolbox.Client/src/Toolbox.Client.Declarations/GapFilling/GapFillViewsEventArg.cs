namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// The views of a gap filling list are to be made anew.
    /// </summary>
    public class GapFillViewsEventArg : GapFillListEventArg
    {
        public GapFillViewsEventArg(IGapFillingStateList gapFillList, GfViewsOptions viewsOptions)
            : base(gapFillList)
        {
            ViewsOptions = viewsOptions;
        }

        public GfViewsOptions ViewsOptions { get; }
    }
}
