/*
 * Exposes the localized strings of an embedded resource table as static read-only properties. All
 * of them go through one lazily created ResourceManager and one shared culture setting. Each
 * property getter passes a fixed key to ResourceManager.GetString together with the current value
 * of the static culture field. Because that field is read on every access, changing Culture
 * affects every later lookup from any property. No call order is required: the manager is built on
 * first use. The culture stays null until a caller assigns one.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling.Properties {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde automatisch von der StronglyTypedResourceBuilder
    // -Klasse über ein Tool wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    public class Lang {
        
        /// <summary>
        /// Cache for the ResourceManager. It is null until the ResourceManager getter first runs,
        /// and from then on every string property reads through the same instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetString call. It is static, so it holds for the whole
        /// AppDomain rather than per thread. While it is null, ResourceManager resolves each lookup
        /// against the calling thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and empty, and every member of the class is static. Nothing
        /// outside this assembly can create an instance, and an instance would add nothing. The
        /// attribute only silences the analyzer rule about uncalled private code.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Lang() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // Lazy initialization: the manager is built on the first read, whether from this
            // property directly or from any string property, and reused afterwards. There is no
            // lock. Two threads arriving together may each build a manager, and the later
            // assignment wins. Both read the same embedded resources, so either gives the same
            // strings.
            get {
                // ReferenceEquals compares references directly and cannot be redirected by an
                // overloaded equality operator. The test is therefore a plain null check on the
                // cached field.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest name of the embedded .resources file:
                    // namespace plus "Properties.Lang". If it does not match, GetString throws
                    // MissingManifestResourceException on first lookup instead of returning null.
                    // Passing this class's assembly makes the manager search it and its culture
                    // satellite assemblies.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Toolbox.UI.WPF.Controls.GapFilling.Properties.Lang", typeof(Lang).Assembly);
                    // The new manager is built in a local and stored only once construction has
                    // finished. The shared field therefore never holds a half-built object.
                    resourceMan = temp;
                }
                // Every call after the first returns the cached instance without touching the
                // assembly again.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen mithilfe dieser stark typisierten Ressourcenklasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            // Returns the stored override, which is null by default. A null result means lookups
            // follow the thread's CurrentUICulture, not that no culture applies.
            get {
                return resourceCulture;
            }
            // Assigning a culture forces every later lookup through this class into that culture,
            // for all threads, until it is set again. Assigning null restores per-thread
            // CurrentUICulture resolution. Strings that callers have already read are not
            // refreshed.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Every property below follows one mapping: the resource key is the property name with
        /// each underscore replaced by a dot. Here
        /// AbstractChartStubControl_MenuItem_OnClickChangeColor looks up
        /// "AbstractChartStubControl.MenuItem.OnClickChangeColor". If the key is absent for the
        /// chosen culture and for the neutral resources, GetString returns null rather than
        /// throwing.
        /// </summary>
        public static string AbstractChartStubControl_MenuItem_OnClickChangeColor {
            get {
                return ResourceManager.GetString("AbstractChartStubControl.MenuItem.OnClickChangeColor", resourceCulture);
            }
        }
        
        /// <summary>
        /// Adds ".ToolTip" to the key of the menu-item text above. The two are separate entries in
        /// the table and are translated independently.
        /// </summary>
        public static string AbstractChartStubControl_MenuItem_OnClickChangeColor_ToolTip {
            get {
                return ResourceManager.GetString("AbstractChartStubControl.MenuItem.OnClickChangeColor.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same key scheme as the change-color entry, with "OnClickDefaultColor" as the last
        /// segment.
        /// </summary>
        public static string AbstractChartStubControl_MenuItem_OnClickDefaultColor {
            get {
                return ResourceManager.GetString("AbstractChartStubControl.MenuItem.OnClickDefaultColor", resourceCulture);
            }
        }
        
        /// <summary>
        /// Companion ".ToolTip" key for the default-color entry. It differs from that entry's key
        /// only by the suffix.
        /// </summary>
        public static string AbstractChartStubControl_MenuItem_OnClickDefaultColor_ToolTip {
            get {
                return ResourceManager.GetString("AbstractChartStubControl.MenuItem.OnClickDefaultColor.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "AbstractChartStubControl.MenuItem.OnClickExportChemicals". Unlike the color pairs,
        /// its tooltip below does not share this exact prefix.
        /// </summary>
        public static string AbstractChartStubControl_MenuItem_OnClickExportChemicals {
            get {
                return ResourceManager.GetString("AbstractChartStubControl.MenuItem.OnClickExportChemicals", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key uses "OnExportChemicals" rather than "OnClickExportChemicals". It therefore does not
        /// follow the "text key + .ToolTip" pattern of the color entries, and renaming either one
        /// in the resource table must keep the key string here identical.
        /// </summary>
        public static string AbstractChartStubControl_MenuItem_OnExportChemicals_ToolTip {
            get {
                return ResourceManager.GetString("AbstractChartStubControl.MenuItem.OnExportChemicals.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key has no dots, because the property name has no underscores. The name and key are the
        /// same string.
        /// </summary>
        public static string AcceptGapFillingPredictionConfirmation {
            get {
                return ResourceManager.GetString("AcceptGapFillingPredictionConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another dot-free key. The lookup fails to null unless the resource table has exactly
        /// "AcceptGapFillingPredictionWarning".
        /// </summary>
        public static string AcceptGapFillingPredictionWarning {
            get {
                return ResourceManager.GetString("AcceptGapFillingPredictionWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// First of five properties whose keys share the "ActiveDescriptors.DataGrid.Column."
        /// prefix. The keys differ only in the final segment: Correlation, DataPoints, Information,
        /// Name, Unit.
        /// </summary>
        public static string ActiveDescriptors_DataGrid_Column_Correlation {
            get {
                return ResourceManager.GetString("ActiveDescriptors.DataGrid.Column.Correlation", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "ActiveDescriptors.DataGrid.Column.DataPoints"; each underscore in the name becomes
        /// a dot.
        /// </summary>
        public static string ActiveDescriptors_DataGrid_Column_DataPoints {
            get {
                return ResourceManager.GetString("ActiveDescriptors.DataGrid.Column.DataPoints", resourceCulture);
            }
        }
        
        public static string ActiveDescriptors_DataGrid_Column_Information {
            get {
                return ResourceManager.GetString("ActiveDescriptors.DataGrid.Column.Information", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "ActiveDescriptors.DataGrid.Column.Name". It is distinct from
        /// "DataPointDetailsWindow.DataGrid.Column.Name" further down even though both end in
        /// ".Column.Name".
        /// </summary>
        public static string ActiveDescriptors_DataGrid_Column_Name {
            get {
                return ResourceManager.GetString("ActiveDescriptors.DataGrid.Column.Name", resourceCulture);
            }
        }
        
        public static string ActiveDescriptors_DataGrid_Column_Unit {
            get {
                return ResourceManager.GetString("ActiveDescriptors.DataGrid.Column.Unit", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "BarDialog.Button.Cancel". It is the only key in this table under the "BarDialog"
        /// prefix.
        /// </summary>
        public static string BarDialog_Button_Cancel {
            get {
                return ResourceManager.GetString("BarDialog.Button.Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of a group sharing the "BuildModel" stem. "BuildModel.Label", "BuildModel.Message"
        /// and "BuildModel.Message.Title" are three separate keys. "BuildModelRequest" and
        /// "BuildModelRequestTitle" use no dots at all.
        /// </summary>
        public static string BuildModel_Label {
            get {
                return ResourceManager.GetString("BuildModel.Label", resourceCulture);
            }
        }
        
        public static string BuildModel_Message {
            get {
                return ResourceManager.GetString("BuildModel.Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three-segment key "BuildModel.Message.Title". It differs from the property above it only
        /// by the trailing ".Title".
        /// </summary>
        public static string BuildModel_Message_Title {
            get {
                return ResourceManager.GetString("BuildModel.Message.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dot-free key. Here the title counterpart is a separate dot-free key
        /// ("BuildModelRequestTitle") rather than a ".Title" suffix.
        /// </summary>
        public static string BuildModelRequest {
            get {
                return ResourceManager.GetString("BuildModelRequest", resourceCulture);
            }
        }
        
        public static string BuildModelRequestTitle {
            get {
                return ResourceManager.GetString("BuildModelRequestTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "Button.ChangeUnit"; a single underscore maps to a single dot.
        /// </summary>
        public static string Button_ChangeUnit {
            get {
                return ResourceManager.GetString("Button.ChangeUnit", resourceCulture);
            }
        }
        
        /// <summary>
        /// Pairs with the ".Description" key below. Here the plain name is the label key and the
        /// description key adds ".Description". Other pairs in this table use a "Label" suffix on
        /// the name instead.
        /// </summary>
        public static string CalculateQ2 {
            get {
                return ResourceManager.GetString("CalculateQ2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "CalculateQ2.Description". Compare "MenuItem.CalculateQ2" further down, which is a
        /// different key with its own value.
        /// </summary>
        public static string CalculateQ2_Description {
            get {
                return ResourceManager.GetString("CalculateQ2.Description", resourceCulture);
            }
        }
        
        public static string CalculationOptionsLabel {
            get {
                return ResourceManager.GetString("CalculationOptionsLabel", resourceCulture);
            }
        }
        
        public static string ChangeApproach_Message {
            get {
                return ResourceManager.GetString("ChangeApproach.Message", resourceCulture);
            }
        }
        
        public static string ChangeDataUsageALL {
            get {
                return ResourceManager.GetString("ChangeDataUsageALL", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here the label key itself ends in "Label" and its description is
        /// "ChangeDescriptorUnitsLabel.Description". So the description key keeps "Label" in it,
        /// unlike pairs such as "CumulativeFrequency.Description" with
        /// "CumulativeFrequencyViewLabel".
        /// </summary>
        public static string ChangeDescriptorUnitsLabel {
            get {
                return ResourceManager.GetString("ChangeDescriptorUnitsLabel", resourceCulture);
            }
        }
        
        public static string ChangeDescriptorUnitsLabel_Description {
            get {
                return ResourceManager.GetString("ChangeDescriptorUnitsLabel.Description", resourceCulture);
            }
        }
        
        public static string ChooseDescriptor {
            get {
                return ResourceManager.GetString("ChooseDescriptor", resourceCulture);
            }
        }
        
        public static string ChooseDescriptorFirst {
            get {
                return ResourceManager.GetString("ChooseDescriptorFirst", resourceCulture);
            }
        }
        
        public static string ChoosePredictionApproach_Message_Title {
            get {
                return ResourceManager.GetString("ChoosePredictionApproach.Message.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Pair of keys: "ClearExistingMarks" and "ClearExistingMarks.Description". Both must exist
        /// in the table for both properties to return non-null.
        /// </summary>
        public static string ClearExistingMarks {
            get {
                return ResourceManager.GetString("ClearExistingMarks", resourceCulture);
            }
        }
        
        public static string ClearExistingMarks_Description {
            get {
                return ResourceManager.GetString("ClearExistingMarks.Description", resourceCulture);
            }
        }
        
        public static string ClickPredictionButtonPrompt {
            get {
                return ResourceManager.GetString("ClickPredictionButtonPrompt", resourceCulture);
            }
        }
        
        public static string CreateBins {
            get {
                return ResourceManager.GetString("CreateBins", resourceCulture);
            }
        }
        
        public static string CreateBins_Description {
            get {
                return ResourceManager.GetString("CreateBins.Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Description key "CumulativeFrequency.Description". Its matching label below is the
        /// dot-free "CumulativeFrequencyViewLabel", so the two keys do not share a common prefix
        /// beyond "CumulativeFrequency".
        /// </summary>
        public static string CumulativeFrequency_Description {
            get {
                return ResourceManager.GetString("CumulativeFrequency.Description", resourceCulture);
            }
        }
        
        public static string CumulativeFrequencyViewLabel {
            get {
                return ResourceManager.GetString("CumulativeFrequencyViewLabel", resourceCulture);
            }
        }
        
        public static string DataPointDetailsLoadingTitle {
            get {
                return ResourceManager.GetString("DataPointDetailsLoadingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of keys under "DataPointDetailsView.", split by control type (Button, Label,
        /// TextBlock) in the second segment.
        /// </summary>
        public static string DataPointDetailsView_Button_Details {
            get {
                return ResourceManager.GetString("DataPointDetailsView.Button.Details", resourceCulture);
            }
        }
        
        public static string DataPointDetailsView_Button_Differences {
            get {
                return ResourceManager.GetString("DataPointDetailsView.Button.Differences", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "DataPointDetailsView.Label.CASNumber". The whole key is matched as one
        /// case-sensitive string, including the casing of "CASNumber".
        /// </summary>
        public static string DataPointDetailsView_Label_CASNumber {
            get {
                return ResourceManager.GetString("DataPointDetailsView.Label.CASNumber", resourceCulture);
            }
        }
        
        public static string DataPointDetailsView_Label_ChemName {
            get {
                return ResourceManager.GetString("DataPointDetailsView.Label.ChemName", resourceCulture);
            }
        }
        
        public static string DataPointDetailsView_TextBlock_CurrentSubcategorization {
            get {
                return ResourceManager.GetString("DataPointDetailsView.TextBlock.CurrentSubcategorization", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of six column keys under "DataPointDetailsWindow.DataGrid.Column." plus one
        /// "DataPointDetailsWindow.Title" key after them. The "Window" prefix is separate from the
        /// "View" prefix above.
        /// </summary>
        public static string DataPointDetailsWindow_DataGrid_Column_Endpoint {
            get {
                return ResourceManager.GetString("DataPointDetailsWindow.DataGrid.Column.Endpoint", resourceCulture);
            }
        }
        
        public static string DataPointDetailsWindow_DataGrid_Column_Name {
            get {
                return ResourceManager.GetString("DataPointDetailsWindow.DataGrid.Column.Name", resourceCulture);
            }
        }
        
        public static string DataPointDetailsWindow_DataGrid_Column_Reference {
            get {
                return ResourceManager.GetString("DataPointDetailsWindow.DataGrid.Column.Reference", resourceCulture);
            }
        }
        
        public static string DataPointDetailsWindow_DataGrid_Column_Source {
            get {
                return ResourceManager.GetString("DataPointDetailsWindow.DataGrid.Column.Source", resourceCulture);
            }
        }
        
        public static string DataPointDetailsWindow_DataGrid_Column_Units {
            get {
                return ResourceManager.GetString("DataPointDetailsWindow.DataGrid.Column.Units", resourceCulture);
            }
        }
        
        public static string DataPointDetailsWindow_DataGrid_Column_Value {
            get {
                return ResourceManager.GetString("DataPointDetailsWindow.DataGrid.Column.Value", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two-segment key "DataPointDetailsWindow.Title", alongside the deeper column keys of the
        /// same window prefix.
        /// </summary>
        public static string DataPointDetailsWindow_Title {
            get {
                return ResourceManager.GetString("DataPointDetailsWindow.Title", resourceCulture);
            }
        }
        
        public static string DataPointsLabel {
            get {
                return ResourceManager.GetString("DataPointsLabel", resourceCulture);
            }
        }
        
        public static string DataUsage_Description {
            get {
                return ResourceManager.GetString("DataUsage.Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "DataUsageIsTheSame.Information". Its last segment is "Information" rather than the
        /// "Message" or "Description" suffixes used elsewhere.
        /// </summary>
        public static string DataUsageIsTheSame_Information {
            get {
                return ResourceManager.GetString("DataUsageIsTheSame.Information", resourceCulture);
            }
        }
        
        public static string DataUsageLabel {
            get {
                return ResourceManager.GetString("DataUsageLabel", resourceCulture);
            }
        }
        
        public static string Descriptors_Description {
            get {
                return ResourceManager.GetString("Descriptors.Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two keys under "DescriptorsControl.Label.": ActiveDescriptors and AllDescriptors.
        /// </summary>
        public static string DescriptorsControl_Label_ActiveDescriptors {
            get {
                return ResourceManager.GetString("DescriptorsControl.Label.ActiveDescriptors", resourceCulture);
            }
        }
        
        public static string DescriptorsControl_Label_AllDescriptors {
            get {
                return ResourceManager.GetString("DescriptorsControl.Label.AllDescriptors", resourceCulture);
            }
        }
        
        public static string DescriptorsDataLabel {
            get {
                return ResourceManager.GetString("DescriptorsDataLabel", resourceCulture);
            }
        }
        
        public static string DescriptorsViewLabel {
            get {
                return ResourceManager.GetString("DescriptorsViewLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Short dot-free keys "DescriptorX" and "DescriptorY". They are distinct from the
        /// "GapFillingSessionControl.Label.ActiveDescriptorX/Y" keys further down.
        /// </summary>
        public static string DescriptorX {
            get {
                return ResourceManager.GetString("DescriptorX", resourceCulture);
            }
        }
        
        public static string DescriptorY {
            get {
                return ResourceManager.GetString("DescriptorY", resourceCulture);
            }
        }
        
        public static string DetailsOfFocusedChemical_Description {
            get {
                return ResourceManager.GetString("DetailsOfFocusedChemical.Description", resourceCulture);
            }
        }
        
        public static string DetailsOfFocusedChemicalLabel {
            get {
                return ResourceManager.GetString("DetailsOfFocusedChemicalLabel", resourceCulture);
            }
        }
        
        public static string DetailsOfFocusedDataPoints {
            get {
                return ResourceManager.GetString("DetailsOfFocusedDataPoints", resourceCulture);
            }
        }
        
        public static string DetailsOfTargetChemical_Description {
            get {
                return ResourceManager.GetString("DetailsOfTargetChemical.Description", resourceCulture);
            }
        }
        
        public static string DetailsOfTargetChemicalLabel {
            get {
                return ResourceManager.GetString("DetailsOfTargetChemicalLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "Dialog.ReturnColor"; not the same entry as the dot-free "DialogSelectDescriptor"
        /// below.
        /// </summary>
        public static string Dialog_ReturnColor {
            get {
                return ResourceManager.GetString("Dialog.ReturnColor", resourceCulture);
            }
        }
        
        public static string DialogSelectDescriptor {
            get {
                return ResourceManager.GetString("DialogSelectDescriptor", resourceCulture);
            }
        }
        
        public static string DifferencesToTarget_Description {
            get {
                return ResourceManager.GetString("DifferencesToTarget.Description", resourceCulture);
            }
        }
        
        public static string DifferencesToTargetLabel {
            get {
                return ResourceManager.GetString("DifferencesToTargetLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "DomainTrainingSet.Caption". It is the only ".Caption" suffix in this table.
        /// </summary>
        public static string DomainTrainingSet_Caption {
            get {
                return ResourceManager.GetString("DomainTrainingSet.Caption", resourceCulture);
            }
        }
        
        /// <summary>
        /// Paired with "DontUseTargetDataForPredictionLabel". The opposite pair
        /// "UseTargetDataForPrediction.Description" / "UseTargetDataForPredictionLabel" appears
        /// near the end as four independent keys.
        /// </summary>
        public static string DontUseTargetDataForPrediction_Description {
            get {
                return ResourceManager.GetString("DontUseTargetDataForPrediction.Description", resourceCulture);
            }
        }
        
        public static string DontUseTargetDataForPredictionLabel {
            get {
                return ResourceManager.GetString("DontUseTargetDataForPredictionLabel", resourceCulture);
            }
        }
        
        public static string EditDescriptorOptionsLabel {
            get {
                return ResourceManager.GetString("EditDescriptorOptionsLabel", resourceCulture);
            }
        }
        
        public static string EditDescriptorOptionsLabel_Description {
            get {
                return ResourceManager.GetString("EditDescriptorOptionsLabel.Description", resourceCulture);
            }
        }
        
        public static string EnableRegionSelection_Description {
            get {
                return ResourceManager.GetString("EnableRegionSelection.Description", resourceCulture);
            }
        }
        
        public static string EnableRegionSelectionLabel {
            get {
                return ResourceManager.GetString("EnableRegionSelectionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "Endpoint.Endpoint.Description". The repeated segment is part of the literal key and
        /// must appear exactly so in the resource table.
        /// </summary>
        public static string Endpoint_Endpoint_Description {
            get {
                return ResourceManager.GetString("Endpoint.Endpoint.Description", resourceCulture);
            }
        }
        
        public static string Endpoint_Parameter_Description {
            get {
                return ResourceManager.GetString("Endpoint.Parameter.Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Four-segment key "EndpointSource.EndpointReference.Endpoint.Reference". It is derived
        /// from the property name by the same underscore-to-dot rule.
        /// </summary>
        public static string EndpointSource_EndpointReference_Endpoint_Reference {
            get {
                return ResourceManager.GetString("EndpointSource.EndpointReference.Endpoint.Reference", resourceCulture);
            }
        }
        
        public static string EndpointViewLabel {
            get {
                return ResourceManager.GetString("EndpointViewLabel", resourceCulture);
            }
        }
        
        public static string ErrorMessage_Title {
            get {
                return ResourceManager.GetString("ErrorMessage.Title", resourceCulture);
            }
        }
        
        public static string FilterPointsByTestConditionsLabel {
            get {
                return ResourceManager.GetString("FilterPointsByTestConditionsLabel", resourceCulture);
            }
        }
        
        public static string FilterPointsByTestConditionsLabel_Description {
            get {
                return ResourceManager.GetString("FilterPointsByTestConditionsLabel.Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "GapFilling.NoNewStateAllowedWarning". Here "Warning" is part of the last segment,
        /// while other keys carry warnings as a ".Warning" segment.
        /// </summary>
        public static string GapFilling_NoNewStateAllowedWarning {
            get {
                return ResourceManager.GetString("GapFilling.NoNewStateAllowedWarning", resourceCulture);
            }
        }
        
        public static string GapFillingApproachLabel {
            get {
                return ResourceManager.GetString("GapFillingApproachLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of eight keys prefixed "GapFillingSessionControl.". Seven put the control type
        /// second (Label, ToggleButton). The related "GapFillingSessionControlAcceptPrediction"
        /// below is a separate dot-free key, not an alias.
        /// </summary>
        public static string GapFillingSessionControl_Label_AcceptPrediction {
            get {
                return ResourceManager.GetString("GapFillingSessionControl.Label.AcceptPrediction", resourceCulture);
            }
        }
        
        public static string GapFillingSessionControl_Label_ActiveDescriptorX {
            get {
                return ResourceManager.GetString("GapFillingSessionControl.Label.ActiveDescriptorX", resourceCulture);
            }
        }
        
        public static string GapFillingSessionControl_Label_ActiveDescriptorY {
            get {
                return ResourceManager.GetString("GapFillingSessionControl.Label.ActiveDescriptorY", resourceCulture);
            }
        }
        
        /// <summary>
        /// "MaximumAxisLabel" and "MinimumAxisLabel" sit under ".Label." as their third segment.
        /// The word "Label" therefore appears twice in each key string.
        /// </summary>
        public static string GapFillingSessionControl_Label_MaximumAxisLabel {
            get {
                return ResourceManager.GetString("GapFillingSessionControl.Label.MaximumAxisLabel", resourceCulture);
            }
        }
        
        public static string GapFillingSessionControl_Label_MinimumAxisLabel {
            get {
                return ResourceManager.GetString("GapFillingSessionControl.Label.MinimumAxisLabel", resourceCulture);
            }
        }
        
        public static string GapFillingSessionControl_Label_XRange {
            get {
                return ResourceManager.GetString("GapFillingSessionControl.Label.XRange", resourceCulture);
            }
        }
        
        public static string GapFillingSessionControl_Label_YRange {
            get {
                return ResourceManager.GetString("GapFillingSessionControl.Label.YRange", resourceCulture);
            }
        }
        
        public static string GapFillingSessionControl_ToggleButton_ToolTip {
            get {
                return ResourceManager.GetString("GapFillingSessionControl.ToggleButton.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dot-free key distinct from "GapFillingSessionControl.Label.AcceptPrediction". The two
        /// can hold different text.
        /// </summary>
        public static string GapFillingSessionControlAcceptPrediction {
            get {
                return ResourceManager.GetString("GapFillingSessionControlAcceptPrediction", resourceCulture);
            }
        }
        
        public static string InformationLabel {
            get {
                return ResourceManager.GetString("InformationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "InformationMessage.Title"; one of three ".Title" keys of the form
        /// "&lt;Kind&gt;Message.Title", with "ErrorMessage.Title" above and "WarningMessage.Title"
        /// below.
        /// </summary>
        public static string InformationMessage_Title {
            get {
                return ResourceManager.GetString("InformationMessage.Title", resourceCulture);
            }
        }
        
        public static string IntercorrelationLabel {
            get {
                return ResourceManager.GetString("IntercorrelationLabel", resourceCulture);
            }
        }
        
        public static string InvertMarkedPoints_Description {
            get {
                return ResourceManager.GetString("InvertMarkedPoints.Description", resourceCulture);
            }
        }
        
        public static string InvertMarkedPointsLabel {
            get {
                return ResourceManager.GetString("InvertMarkedPointsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Four keys share the "LevelOfSignificance" stem: the bare key, ".Description",
        /// ".Dialog.TextBlock" and ".Dialog.Title".
        /// </summary>
        public static string LevelOfSignificance {
            get {
                return ResourceManager.GetString("LevelOfSignificance", resourceCulture);
            }
        }
        
        public static string LevelOfSignificance_Description {
            get {
                return ResourceManager.GetString("LevelOfSignificance.Description", resourceCulture);
            }
        }
        
        public static string LevelOfSignificance_Dialog_TextBlock {
            get {
                return ResourceManager.GetString("LevelOfSignificance.Dialog.TextBlock", resourceCulture);
            }
        }
        
        public static string LevelOfSignificance_Dialog_Title {
            get {
                return ResourceManager.GetString("LevelOfSignificance.Dialog.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Pair "MarkByWS" and "MarkByWS.Description", looked up exactly as spelled.
        /// </summary>
        public static string MarkByWS {
            get {
                return ResourceManager.GetString("MarkByWS", resourceCulture);
            }
        }
        
        public static string MarkByWS_Description {
            get {
                return ResourceManager.GetString("MarkByWS.Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Several Mark... label/description pairs follow the "&lt;Name&gt;.Description" plus
        /// "&lt;Name&gt;Label" pattern. For MarkChemicalsByDescr, MarkFocusedChemical,
        /// MarkFocusedPoints and MarkOutliers, the description key drops "Label".
        /// </summary>
        public static string MarkChemicalsByDescr_Description {
            get {
                return ResourceManager.GetString("MarkChemicalsByDescr.Description", resourceCulture);
            }
        }
        
        public static string MarkChemicalsByDescrLabel {
            get {
                return ResourceManager.GetString("MarkChemicalsByDescrLabel", resourceCulture);
            }
        }
        
        public static string MarkFocusedChemical_Description {
            get {
                return ResourceManager.GetString("MarkFocusedChemical.Description", resourceCulture);
            }
        }
        
        public static string MarkFocusedChemicalLabel {
            get {
                return ResourceManager.GetString("MarkFocusedChemicalLabel", resourceCulture);
            }
        }
        
        public static string MarkFocusedPoints_Description {
            get {
                return ResourceManager.GetString("MarkFocusedPoints.Description", resourceCulture);
            }
        }
        
        public static string MarkFocusedPointsLabel {
            get {
                return ResourceManager.GetString("MarkFocusedPointsLabel", resourceCulture);
            }
        }
        
        public static string MarkOutliers_Description {
            get {
                return ResourceManager.GetString("MarkOutliers.Description", resourceCulture);
            }
        }
        
        public static string MarkOutliersLabel {
            get {
                return ResourceManager.GetString("MarkOutliersLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "MaximalDataAggregation.Cinfirm.Message". Lookup is by exact string, so the resource
        /// table must contain this spelling.
        /// </summary>
        public static string MaximalDataAggregation_Cinfirm_Message {
            get {
                return ResourceManager.GetString("MaximalDataAggregation.Cinfirm.Message", resourceCulture);
            }
        }
        
        public static string MenuItem_CalculateQ2 {
            get {
                return ResourceManager.GetString("MenuItem.CalculateQ2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three keys under "Message.": Information, Success and Title. They are separate from the
        /// "&lt;Kind&gt;Message.Title" keys.
        /// </summary>
        public static string Message_Information {
            get {
                return ResourceManager.GetString("Message.Information", resourceCulture);
            }
        }
        
        public static string Message_Success {
            get {
                return ResourceManager.GetString("Message.Success", resourceCulture);
            }
        }
        
        public static string Message_Title {
            get {
                return ResourceManager.GetString("Message.Title", resourceCulture);
            }
        }
        
        public static string Miscellaneous {
            get {
                return ResourceManager.GetString("Miscellaneous", resourceCulture);
            }
        }
        
        public static string ModelContainsEndpointDescriptors {
            get {
                return ResourceManager.GetString("ModelContainsEndpointDescriptors", resourceCulture);
            }
        }
        
        public static string ModelContent_Title {
            get {
                return ResourceManager.GetString("ModelContent.Title", resourceCulture);
            }
        }
        
        public static string ModelQSARLabel {
            get {
                return ResourceManager.GetString("ModelQSARLabel", resourceCulture);
            }
        }
        
        public static string NeighboursCountTextBlock {
            get {
                return ResourceManager.GetString("NeighboursCountTextBlock", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys of the form "&lt;Condition&gt;.Message": NoDataPoints, NoEdpointSelected and
        /// NoOutliersFound. Each is matched by its exact spelling.
        /// </summary>
        public static string NoDataPoints_Message {
            get {
                return ResourceManager.GetString("NoDataPoints.Message", resourceCulture);
            }
        }
        
        public static string NoEdpointSelected_Message {
            get {
                return ResourceManager.GetString("NoEdpointSelected.Message", resourceCulture);
            }
        }
        
        public static string NoOutliersFound_Message {
            get {
                return ResourceManager.GetString("NoOutliersFound.Message", resourceCulture);
            }
        }
        
        public static string NoUnitSelected {
            get {
                return ResourceManager.GetString("NoUnitSelected", resourceCulture);
            }
        }
        
        public static string NoXDescriptor {
            get {
                return ResourceManager.GetString("NoXDescriptor", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "OptionNode.SaveDomainAsCategory.NoCustomProfilersWarning". It is the only key under
        /// the "OptionNode." prefix.
        /// </summary>
        public static string OptionNode_SaveDomainAsCategory_NoCustomProfilersWarning {
            get {
                return ResourceManager.GetString("OptionNode.SaveDomainAsCategory.NoCustomProfilersWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Start of eight keys under "OptionsModules.". Each has one further segment.
        /// </summary>
        public static string OptionsModules_AlreadyContainsCategory {
            get {
                return ResourceManager.GetString("OptionsModules.AlreadyContainsCategory", resourceCulture);
            }
        }
        
        public static string OptionsModules_DefineCatName {
            get {
                return ResourceManager.GetString("OptionsModules.DefineCatName", resourceCulture);
            }
        }
        
        public static string OptionsModules_DomainSaved {
            get {
                return ResourceManager.GetString("OptionsModules.DomainSaved", resourceCulture);
            }
        }
        
        public static string OptionsModules_ModelNotSaved {
            get {
                return ResourceManager.GetString("OptionsModules.ModelNotSaved", resourceCulture);
            }
        }
        
        public static string OptionsModules_ModelSaved {
            get {
                return ResourceManager.GetString("OptionsModules.ModelSaved", resourceCulture);
            }
        }
        
        public static string OptionsModules_Name {
            get {
                return ResourceManager.GetString("OptionsModules.Name", resourceCulture);
            }
        }
        
        public static string OptionsModules_SavingDomainAsCategory {
            get {
                return ResourceManager.GetString("OptionsModules.SavingDomainAsCategory", resourceCulture);
            }
        }
        
        public static string OptionsModules_SelectProfiler {
            get {
                return ResourceManager.GetString("OptionsModules.SelectProfiler", resourceCulture);
            }
        }
        
        public static string OutliersFound_Message {
            get {
                return ResourceManager.GetString("OutliersFound.Message", resourceCulture);
            }
        }
        
        public static string Parameter_Parameter_Description {
            get {
                return ResourceManager.GetString("Parameter.Parameter.Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "PredictionApproach.GroupMessage". The "PredictionApproachOptions" pair below uses a
        /// different first segment.
        /// </summary>
        public static string PredictionApproach_GroupMessage {
            get {
                return ResourceManager.GetString("PredictionApproach.GroupMessage", resourceCulture);
            }
        }
        
        public static string PredictionApproachOptions_Description {
            get {
                return ResourceManager.GetString("PredictionApproachOptions.Description", resourceCulture);
            }
        }
        
        public static string PredictionApproachOptionsLabel {
            get {
                return ResourceManager.GetString("PredictionApproachOptionsLabel", resourceCulture);
            }
        }
        
        public static string PredictionViewLabel {
            get {
                return ResourceManager.GetString("PredictionViewLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "Q2CalculatedSuccessfully.Message", looked up in the same way as the CalculateQ2
        /// keys but unrelated to them in the table.
        /// </summary>
        public static string Q2CalculatedSuccessfully_Message {
            get {
                return ResourceManager.GetString("Q2CalculatedSuccessfully.Message", resourceCulture);
            }
        }
        
        public static string QSARNoDomainToExplain_Message {
            get {
                return ResourceManager.GetString("QSARNoDomainToExplain.Message", resourceCulture);
            }
        }
        
        public static string ReadAcross_Description {
            get {
                return ResourceManager.GetString("ReadAcross.Description", resourceCulture);
            }
        }
        
        public static string ReadAcrossLabel {
            get {
                return ResourceManager.GetString("ReadAcrossLabel", resourceCulture);
            }
        }
        
        public static string RedrawPlotLabel {
            get {
                return ResourceManager.GetString("RedrawPlotLabel", resourceCulture);
            }
        }
        
        public static string RemoveMarkedPoints_Description {
            get {
                return ResourceManager.GetString("RemoveMarkedPoints.Description", resourceCulture);
            }
        }
        
        public static string RemoveMarkedPointsLabel {
            get {
                return ResourceManager.GetString("RemoveMarkedPointsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "ResidiualsViewLabel" and the next key "Residuals.Parameter.Description" differ in
        /// their stems. They are not a label/description pair under one prefix.
        /// </summary>
        public static string ResidiualsViewLabel {
            get {
                return ResourceManager.GetString("ResidiualsViewLabel", resourceCulture);
            }
        }
        
        public static string Residuals_Parameter_Description {
            get {
                return ResourceManager.GetString("Residuals.Parameter.Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "RetrievingDifferences.ProgessBar", matched by its exact spelling.
        /// </summary>
        public static string RetrievingDifferences_ProgessBar {
            get {
                return ResourceManager.GetString("RetrievingDifferences.ProgessBar", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three keys on the "SaveDomainAsCategory" stem: the bare key, ".Description" and
        /// ".MultiUser.Warning".
        /// </summary>
        public static string SaveDomainAsCategory {
            get {
                return ResourceManager.GetString("SaveDomainAsCategory", resourceCulture);
            }
        }
        
        public static string SaveDomainAsCategory_Description {
            get {
                return ResourceManager.GetString("SaveDomainAsCategory.Description", resourceCulture);
            }
        }
        
        public static string SaveDomainAsCategory_MultiUser_Warning {
            get {
                return ResourceManager.GetString("SaveDomainAsCategory.MultiUser.Warning", resourceCulture);
            }
        }
        
        public static string SaveModel_Description {
            get {
                return ResourceManager.GetString("SaveModel.Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "SaveModel.DisabledDueToPrivateData". It sits among four SaveModel keys, where the
        /// label is the dot-free "SaveModelLabel".
        /// </summary>
        public static string SaveModel_DisabledDueToPrivateData {
            get {
                return ResourceManager.GetString("SaveModel.DisabledDueToPrivateData", resourceCulture);
            }
        }
        
        public static string SaveModel_MultiUser_Warning {
            get {
                return ResourceManager.GetString("SaveModel.MultiUser.Warning", resourceCulture);
            }
        }
        
        public static string SaveModelLabel {
            get {
                return ResourceManager.GetString("SaveModelLabel", resourceCulture);
            }
        }
        
        public static string SavePicture {
            get {
                return ResourceManager.GetString("SavePicture", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dot-free key "SelectedUnitNull". It is a stored string like the rest; the word "Null" is
        /// only part of the key name.
        /// </summary>
        public static string SelectedUnitNull {
            get {
                return ResourceManager.GetString("SelectedUnitNull", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two keys under "SelectEndpointTranscriptorDialog.", and the next pair uses the separate
        /// stem "SelectEndpointTreeDescriptor".
        /// </summary>
        public static string SelectEndpointTranscriptorDialog_TextBlock_HintText {
            get {
                return ResourceManager.GetString("SelectEndpointTranscriptorDialog.TextBlock.HintText", resourceCulture);
            }
        }
        
        public static string SelectEndpointTranscriptorDialog_Title {
            get {
                return ResourceManager.GetString("SelectEndpointTranscriptorDialog.Title", resourceCulture);
            }
        }
        
        public static string SelectEndpointTreeDescriptor {
            get {
                return ResourceManager.GetString("SelectEndpointTreeDescriptor", resourceCulture);
            }
        }
        
        public static string SelectEndpointTreeDescriptor_Description {
            get {
                return ResourceManager.GetString("SelectEndpointTreeDescriptor.Description", resourceCulture);
            }
        }
        
        public static string SelectFilterDataLabel {
            get {
                return ResourceManager.GetString("SelectFilterDataLabel", resourceCulture);
            }
        }
        
        public static string SetUnitsInFigureTitle_Description {
            get {
                return ResourceManager.GetString("SetUnitsInFigureTitle.Description", resourceCulture);
            }
        }
        
        public static string SetUnitsInFigureTitleLabel {
            get {
                return ResourceManager.GetString("SetUnitsInFigureTitleLabel", resourceCulture);
            }
        }
        
        public static string ShowAxisRangesLabel {
            get {
                return ResourceManager.GetString("ShowAxisRangesLabel", resourceCulture);
            }
        }
        
        public static string ShowConfidenceRangeLabel {
            get {
                return ResourceManager.GetString("ShowConfidenceRangeLabel", resourceCulture);
            }
        }
        
        public static string ShowDomain {
            get {
                return ResourceManager.GetString("ShowDomain", resourceCulture);
            }
        }
        
        /// <summary>
        /// Pair "ShowItercorrelations.Description" and "ShowItercorrelationsLabel". Both must match
        /// the resource table exactly, and they differ from the "IntercorrelationLabel" key above.
        /// </summary>
        public static string ShowItercorrelations_Description {
            get {
                return ResourceManager.GetString("ShowItercorrelations.Description", resourceCulture);
            }
        }
        
        public static string ShowItercorrelationsLabel {
            get {
                return ResourceManager.GetString("ShowItercorrelationsLabel", resourceCulture);
            }
        }
        
        public static string ShowLegendLabel {
            get {
                return ResourceManager.GetString("ShowLegendLabel", resourceCulture);
            }
        }
        
        public static string Statistics_Description {
            get {
                return ResourceManager.GetString("Statistics.Description", resourceCulture);
            }
        }
        
        public static string StatisticsViewLabel {
            get {
                return ResourceManager.GetString("StatisticsViewLabel", resourceCulture);
            }
        }
        
        public static string Subcategorize_Description {
            get {
                return ResourceManager.GetString("Subcategorize.Description", resourceCulture);
            }
        }
        
        public static string SubcategorizeLabel {
            get {
                return ResourceManager.GetString("SubcategorizeLabel", resourceCulture);
            }
        }
        
        public static string TrendAnalysis_Description {
            get {
                return ResourceManager.GetString("TrendAnalysis.Description", resourceCulture);
            }
        }
        
        public static string TrendAnalysisLabel {
            get {
                return ResourceManager.GetString("TrendAnalysisLabel", resourceCulture);
            }
        }
        
        public static string TrendAnalysisOptions_Message_Title {
            get {
                return ResourceManager.GetString("TrendAnalysisOptions.Message.Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two keys under "TrendAnalysisType.": Linear and Quadratic.
        /// </summary>
        public static string TrendAnalysisType_Linear {
            get {
                return ResourceManager.GetString("TrendAnalysisType.Linear", resourceCulture);
            }
        }
        
        public static string TrendAnalysisType_Quadratic {
            get {
                return ResourceManager.GetString("TrendAnalysisType.Quadratic", resourceCulture);
            }
        }
        
        /// <summary>
        /// Four keys under two stems, each with ".Description" and ".Label". Here the label is a
        /// dot segment rather than a "Label" suffix on the name.
        /// </summary>
        public static string UseOriginalEquation_Description {
            get {
                return ResourceManager.GetString("UseOriginalEquation.Description", resourceCulture);
            }
        }
        
        public static string UseOriginalEquation_Label {
            get {
                return ResourceManager.GetString("UseOriginalEquation.Label", resourceCulture);
            }
        }
        
        public static string UseRecalcEquation_Description {
            get {
                return ResourceManager.GetString("UseRecalcEquation.Description", resourceCulture);
            }
        }
        
        public static string UseRecalcEquation_Label {
            get {
                return ResourceManager.GetString("UseRecalcEquation.Label", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "UseTargetDataForPrediction.Description". Its label is the dot-free
        /// "UseTargetDataForPredictionLabel".
        /// </summary>
        public static string UseTargetDataForPrediction_Description {
            get {
                return ResourceManager.GetString("UseTargetDataForPrediction.Description", resourceCulture);
            }
        }
        
        public static string UseTargetDataForPredictionLabel {
            get {
                return ResourceManager.GetString("UseTargetDataForPredictionLabel", resourceCulture);
            }
        }
        
        public static string VisualOptionsLabel {
            get {
                return ResourceManager.GetString("VisualOptionsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "WarningMessage.Title", the last of the "&lt;Kind&gt;Message.Title" keys.
        /// </summary>
        public static string WarningMessage_Title {
            get {
                return ResourceManager.GetString("WarningMessage.Title", resourceCulture);
            }
        }
    
        
        /// <summary>
        /// Key "DescriptorMessage.NotSelected". It uses the same culture field and cached manager
        /// as every property above.
        /// </summary>
        public static string DescriptorMessage_NotSelected {
            get {
                return ResourceManager.GetString("DescriptorMessage.NotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dot-free key "GFToolMinimalTrainingCount". Like every property here it returns a string,
        /// so any number in that text would have to be parsed by the caller.
        /// </summary>
        public static string GFToolMinimalTrainingCount {
            get {
                return ResourceManager.GetString("GFToolMinimalTrainingCount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dot-free key "GFToolTitleTrainingSelectionDialog". It is a distinct entry from the
        /// "GFToolMinimalTrainingCount" key above.
        /// </summary>
        public static string GFToolTitleTrainingSelectionDialog {
            get {
                return ResourceManager.GetString("GFToolTitleTrainingSelectionDialog", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key "GapFilling.Tip.DataSourceSelection". It is the only ".Tip." segment in this table.
        /// </summary>
        public static string GapFilling_Tip_DataSourceSelection {
            get {
                return ResourceManager.GetString("GapFilling.Tip.DataSourceSelection", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dot-free key "PredictionApproui"; the lookup uses that literal text, so the table entry
        /// must carry the same name.
        /// </summary>
        public static string PredictionApproui {
            get {
                return ResourceManager.GetString("PredictionApproui", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dot-free key "QsarDomainNotSupported". Its casing differs from the "ModelQSARLabel" key;
        /// casing matters because the key is matched as written.
        /// </summary>
        public static string QsarDomainNotSupported {
            get {
                return ResourceManager.GetString("QsarDomainNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        /// Last property: key "SelectUnitForXTitle". It returns null if the key is absent from both
        /// the selected culture and the neutral resources.
        /// </summary>
        public static string SelectUnitForXTitle {
            get {
                return ResourceManager.GetString("SelectUnitForXTitle", resourceCulture);
            }
        }
    }
}
