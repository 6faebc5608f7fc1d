/*
 * Serializable condition that holds a single stereo mode, set once in the constructor because its
 * setter is private.
 */
using System;
using Toolbox.General.Server;
using Toolbox.General.EndpointTree;
using Toolbox.General;

namespace ClientServer.Server
{
    /// <summary>
    /// Calculation condition
    /// </summary>
    [Serializable]
    public class TaskCondition : ICondition
    {
        private StereoMode _stereoMode;

        public TaskCondition(StereoMode stereoMode)
        {
            StereoMode = stereoMode;
        }
        public StereoMode StereoMode { get => _stereoMode; private set => _stereoMode = value; }
        /// <summary>
        /// Always null, so this condition names no target endpoint.
        /// </summary>
        public IDesignation TargetEndpoint { get => null; }
    }
}
