/*
 * Prism event carrying a chemical list together with the IDs of the chemicals selected in
 * subcategorization.
 */
using System;
using System.Collections.Generic;
using Prism.Events;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Events
{
    public class SubcategorizationChemicalsSelected : PubSubEvent<Tuple<IChemicalList, List<Guid>>>
    {
        
    }
}
