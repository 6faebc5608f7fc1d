/*
 * Describes a markup operation on the data matrix (action, brush, list, producer, designations,
 * chemical IDs), and supplies shared, frozen highlight brushes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Toolbox.Client.Declarations;
using Toolbox.General.EndpointTree;

namespace Toolbox.Infrastructure.Events.EventArgs
{
    public class DataMatrixMarkupArgs
    {
        public MarkupAction Action { get; set; }
        public Brush Brush { get; set; }
        public int ChemicalListId { get; set; }
        public IResultProducer Producer { get; set; }
        public IEnumerable<IDesignation> Designations { get; set; }
        public IEnumerable<Guid> ChemicalIDs { get; set; }

        /// <summary>
        /// Alpha 125 of 255 makes these fills roughly half transparent, so underlying cell content
        /// stays visible.
        /// </summary>
        public static readonly Brush GapFillingRowBrush = new SolidColorBrush(Color.FromArgb(125, 121, 224, 60));
        

        public static readonly Brush GapFillingChemicalBrush =
            new SolidColorBrush(Color.FromArgb(125, 144, 238, 144));

        
        public static readonly Brush AopRowBrush = new SolidColorBrush(Color.FromArgb(125, 112, 173, 71));

        /// <summary>
        /// Freezing makes each shared static brush read-only, so one instance can be used from any
        /// thread and by every consumer without being changed.
        /// </summary>
        static DataMatrixMarkupArgs()
        {
            GapFillingRowBrush.Freeze();
            GapFillingChemicalBrush.Freeze();
            AopRowBrush.Freeze();
        }
    }
}
