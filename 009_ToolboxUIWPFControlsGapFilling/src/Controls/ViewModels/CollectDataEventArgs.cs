/*
 * Carries a data collection request: a list of descriptor names and a DataCollectType. Both are
 * set after parameterless construction.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.UI.WPF.Controls.GapFilling.ViewModels
{
    public class CollectDataEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null until assigned, since nothing in the constructor fills it.
        /// </summary>
        private List<string> _descriptors = default(List<string>);
        private DataCollectType _collectDataType = default(DataCollectType);

        /// <summary>
        /// Descriptors
        /// </summary>
        public List<string> Descriptors
        {
            get
            {
                return this._descriptors;
            }
            set
            {
                this._descriptors = value;
            }
        }

        public DataCollectType CollectDataType
        {
            get
            {
                return this._collectDataType;
            }
            set
            {
                this._collectDataType = value;
            }
        }

        public CollectDataEventArgs() : base()
        {

        }
    }
}
