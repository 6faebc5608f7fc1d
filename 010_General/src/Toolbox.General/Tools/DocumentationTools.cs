/*
 * Maps a workflow object GUID to the path of its documentation file, and finds a documentation
 * archive or PDF for an object by its caption. The family checks test a GUID against fixed sets
 * from ToolboxConsts. Every family except IsDassWorkflow also requires the GUID to be in the
 * installation workflow set. The file lookup replaces characters not allowed in file names in the
 * caption before probing the Documentation folder.
 */
using Toolbox.General.Tools;
using System;
using System.Collections.Generic;
using System.IO;

namespace Toolbox.General.Tools
{
    public static class DocumentationTools
    {
        /// <summary>
        /// The checks run in a fixed order and the first match wins. An unknown GUID, or one
        /// outside the installation set that is not the Dass GUID, yields an empty string rather
        /// than null.
        /// </summary>
        public static string GetDocumentationFilePath(Guid workflowObjGuid)
        {
            if (IsEcotoxWorkflow(workflowObjGuid))
                return ToolboxConsts.EcotoxDocumentationFilePath;

            if (IsSsWorkflow(workflowObjGuid))
                return ToolboxConsts.SsDocumentationFilePath;

            if (IsDassWorkflow(workflowObjGuid))
                return ToolboxConsts.DassDocumentationFilePath;

            if (IsAotWorkflow(workflowObjGuid))
                return ToolboxConsts.AotDocumentationFilePath;

            return string.Empty;
        }

        /// <summary>
        /// A GUID listed in this set but missing from InstallationWorkflowsObjectGuids still
        /// returns false. The set is rebuilt on every call.
        /// </summary>
        public static bool IsEcotoxWorkflow(Guid workflowObjGuid)
        {
            if (!ToolboxConsts.InstallationWorkflowsObjectGuids.Contains(workflowObjGuid))
            {
                return false;
            }

            return new HashSet<Guid>
            {
                ToolboxConsts.WorkflowEcotoxObjectGuid,
                ToolboxConsts.StandardWorkflowEcotoxPimObjectGuid,
                ToolboxConsts.StandardWorkflowEcotoxFishObjectGuid,
                ToolboxConsts.StandardWorkflowEcotoxAlgaePopulationGuidObjectGuid,
                ToolboxConsts.StandardWorkflowEcotoxAlgaeGrowthGuidObjectGuid,
                ToolboxConsts.StandardWorkflowEcotoxInvertebratesGuidObjectGuid,
            }.Contains(workflowObjGuid);
        }

        public static bool IsAotWorkflow(Guid workflowObjGuid)
        {
            if (!ToolboxConsts.InstallationWorkflowsObjectGuids.Contains(workflowObjGuid))
            {
                return false;
            }

            return new HashSet<Guid>
            {
                ToolboxConsts.AotObjectGuid,
                ToolboxConsts.AotObjectGuid_1n,
                ToolboxConsts.AotObjectGuid_5n
            }.Contains(workflowObjGuid);
        }

        public static bool IsSsWorkflow(Guid workflowObjGuid)
        {
            if (!ToolboxConsts.InstallationWorkflowsObjectGuids.Contains(workflowObjGuid))
            {
                return false;
            }

            return new HashSet<Guid>
            {
                ToolboxConsts.WorkflowEc3FromLlnaObjectGuid,
                ToolboxConsts.WorkflowCombinedEndpointObjectGuid,
                ToolboxConsts.WorkflowSsGpmtObjectGuid,

                ToolboxConsts.StandardWorkflowEc3FromLlnaObjectGuid,
                ToolboxConsts.StandardWorkflowCombinedEndpointObjectGuid,
                ToolboxConsts.StandardWorkflowSsGpmtObjectGuid,
            }.Contains(workflowObjGuid);
        }

        /// <summary>
        /// Unlike the other checks, this one does not require the GUID to be in
        /// InstallationWorkflowsObjectGuids.
        /// </summary>
        public static bool IsDassWorkflow(Guid workflowObjGuid)
        {
            return workflowObjGuid == ToolboxConsts.WorkflowDassObjectGuid;
        }

        /// <summary>
        /// search for documentation file,
        /// archive ".zip" file have priority over the PDF file
        /// if neither ".zip" nor ".pdf" file is found, return null
        /// </summary>
        public static string PrepareDocumentationFileNameFromObjectCaption(string folder, string caption)
        {
            // Example: caption "A/B" becomes "A B", so the probes are folder/Documentation/A B.zip
            // and then folder/Documentation/A B.pdf.
            caption = CleanFileName(caption);

            var fileName = Path.Combine(folder, "Documentation", caption);
            var fileArchive = fileName + ".zip";
            if (File.Exists(fileArchive))
            {
                return fileArchive;
            }

            var filePdf = fileName + ".pdf";
            if (File.Exists(filePdf))
            {
                return filePdf;
            }

            return null;
        }
        /// <summary>
        /// Each character that Path.GetInvalidFileNameChars reports becomes a space, so the length
        /// is kept. Null and empty input come back unchanged.
        /// </summary>
        public static string CleanFileName(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                foreach (var itemChar in Path.GetInvalidFileNameChars())
                {
                    fileName = fileName.Replace(itemChar, ' ');
                }
            }

            return fileName;
        }
    }
}
