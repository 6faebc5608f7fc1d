using RENDALOR.Toolbox.CS.Declarations.Session;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.General;
using Toolbox.Modules.Input.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Collections.ObjectModel;

namespace Toolbox.Modules.Input.Views.DocumentTreeView.Models
{
    public class ChemicalListModel : INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// Flag to bypass selection operation in case a selection operation is already active.
        /// Otherwise, this could lead to recursive loops.
        /// </summary>
        private bool isSelecting;
        #endregion // fields

        #region properties
        public IChemicalList List { get; private set; }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the given property
        /// </summary>
        private void OnPropertyChange([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Updates the caption when changes to a governing property occurs; the
        /// implicit view update even through a many-times bound to Caption does 
        /// not do an update when the data-boud ViewModel does.
        /// </summary>
        private void ListPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.PropertyName))
            {
                // Make sure that the view updates the caption when it should
                if (e.PropertyName.Equals(nameof(Caption)) || e.PropertyName.Equals(nameof(IGapFillingStateList.GapStateCaption)))
                {
                    UpdateCaption();
                }

                // Relay all other update notifications
                OnPropertyChange(e.PropertyName);
            }
        }

        /// <summary>
        /// Keeps the list model combined with the list caption
        /// </summary>
        private void UpdateCaption()
        {
            // in case we are losing the gap state, the caption changes
            if (this.List is IGapFillingStateList gapList)
                this.Caption = gapList.GapStateCaption;
            else
                this.Caption = this.List.Caption;
        }

        /// <summary>
        /// Caption shown at tree node
        /// </summary>
        public string Caption
        {
            get => m_TbListCaption;
            set
            {
                if (m_TbListCaption != value)
                {
                    m_TbListCaption = value;
                    OnPropertyChange();
                }
            }
        }
        private string m_TbListCaption;

        /// <summary>
        /// Tooltip needed for statistics
        /// </summary>
        public string ToolTip
        {
            get => m_toolTip;
            set
            {
                m_toolTip = value;
                OnPropertyChange();
            }
        }
        private string m_toolTip;
        /// <summary>
        /// Flag to indicate if the list has to be rendererd graphically as "selected"
        /// </summary>
        public bool IsSelected
        {
            get => this.List.IsSelected;
            set
            {
                if (!isSelecting)
                {
                    try
                    {
                        isSelecting = true;
                        this.List.IsSelected = value;
                    }
                    finally
                    {
                        isSelecting = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Flag to indicate if the list has to be rendererd graphically as "expandded"
        /// </summary>
        public bool IsExpanded
        {
            get => this.List.IsExpanded;
            set
            {
                if (!isSelecting)
                {
                    try
                    {
                        isSelecting = true;
                        this.List.IsExpanded = value;
                    }
                    finally
                    {
                        isSelecting = false;
                        OnPropertyChange();
                    }
                }
            }
        }

        /// <summary>
        /// Background needed to highligt result lists
        /// </summary>
        public Brush Background
        {
            get => m_Background;
            set
            {
                m_Background = value;
                OnPropertyChange();
            }
        }
        private Brush m_Background;

        /// <summary>
        /// Relates the model tree object to the list object
        /// </summary>
        public int Id => this.List.Id;

        public ObservableCollection<ChemicalListModel> Children { get; private set; }

        public ChemicalListModel Parent { get; private set; }

        public DocumentModel ParentDocument
        {
            get
            {
                var parent = this.Parent;
                while (parent != null && parent is not DocumentModel)
                    parent = parent.Parent;
                return parent as DocumentModel;
            }
        }
        #endregion // properties

        #region constructor
        /// <summary>
        /// Initializes a new instance of <see cref="ChemicalListModel"/> from a <paramref name="list"/>
        /// </summary>
        /// <param name="list">list to be exposed throug the <see cref="ChemicalListModel"/></param> 
        public ChemicalListModel(IChemicalList list, ChemicalListModel parent, Action<ChemicalListModel> map)
        {
            this.List = list;
            this.Parent = parent;
            this.Background = Brushes.Transparent;
            this.Children = new ObservableCollection<ChemicalListModel>();
            foreach (var childList in list.ChildLists)
            {
                var model = new ChemicalListModel(childList, this, map);
                this.Children.Add(model);
                map(model);
            }

            this.Caption = list.Caption;

            list.PropertyChanged += this.ListPropertyChangedHandler;
        }

        #endregion constructor

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
