/*
 * Holds one data point's chemical structure for display and binding: its identifiers, lists of
 * descriptor and endpoint values, subcategorization options, and bookkeeping such as the chemical
 * id, index and point ids. The setters for SMILES, Name, CAS, Descriptors, EndpointReferences,
 * Subcategorization and ActiveSubcategorization raise PropertyChanged through OnPropertyChanged,
 * so bound views refresh. State, CustomHeader, ChemId, ChemIndex and PointIds only store their
 * value, so changing them later leaves bindings showing the old value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Toolbox.UI.WPF.Controls.GapFilling.Properties;

namespace Toolbox.UI.WPF.Controls.GapFilling.Models
{
    public class DataPointStructure : INotifyPropertyChanged
    {
        private string _customHeader = "";
        private string _smiles;
        private string _name;
        private string _cas;
        private IEnumerable<DescriptorSource> _descriptors;
        private IEnumerable<EndpointSource> _endpointReferences;
        private IEnumerable<string> _subcategorization;
        private string activeSubcategorization;
        private Guid _chemId;
        private string _state;
        private int _index;
        private List<int> _pointIds;

        public string SMILES
        {
            get => _smiles;
            set
            {
                _smiles = value;
                OnPropertyChanged();
            }
        }
        
        public string State
        {
            get => _state;
            set => _state = value;
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }

        public string CAS
        {
            get => _cas;
            set
            {
                _cas = value;
                OnPropertyChanged();
            }
        }

        public IEnumerable<DescriptorSource> Descriptors
        {
            get => _descriptors;
            set
            {
                _descriptors = value;
                OnPropertyChanged();
            }
        }

        public IEnumerable<EndpointSource> EndpointReferences
        {
            get => _endpointReferences;
            set
            {
                _endpointReferences = value;
                OnPropertyChanged();
            }
        }

        public IEnumerable<string> Subcategorization
        {
            get => _subcategorization;
            set
            {
                _subcategorization = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The value is not checked against Subcategorization, so any string, including null, is
        /// accepted.
        /// </summary>
        public string ActiveSubcategorization
        {
            get => activeSubcategorization;
            set
            {
                activeSubcategorization = value;
                OnPropertyChanged();
            }
        }

        public string CustomHeader
        {
            get => _customHeader;
            set => _customHeader = value;
        }

        public Guid ChemId
        {
            get => _chemId;
            set => _chemId = value;
        }

        public int ChemIndex
        {
            get => _index;
            set => _index = value;
        }

        public List<int> PointIds
        {
            get => _pointIds;
            set => _pointIds = value;
        }

        /// <summary>
        /// Joins the header and SMILES with one space. With the default empty header and SMILES
        /// "CCO" the result is " CCO". A null SMILES leaves a trailing space, because string
        /// concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return CustomHeader + " " + SMILES;
        }

        /// <summary>
        /// The empty delegate gives the event at least one subscriber, so raising it does not
        /// depend on outside handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
