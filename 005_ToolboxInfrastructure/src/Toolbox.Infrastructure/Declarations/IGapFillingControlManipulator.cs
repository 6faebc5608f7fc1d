/*
 * Contract for driving gap-filling controls: it exposes a data filter dialog, binds to a ribbon
 * tab, clears a state list, subcategorizes, and registers a session for prediction with an
 * asynchronous finish callback returning a bool.
 */
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.GapFilling;
using Toolbox.Client.Declarations.Services;
using Toolbox.Infrastructure.Ribbon;
using System;
using System.Threading.Tasks;

namespace Toolbox.Infrastructure.Declarations
{
    public interface IGapFillingControlManipulator
    {
        IDataFilterDialog DataFilterDialog { get; }

        void SetTab(IRibbonTab ribbonTab);
        void ClearState(IGapFillingStateList list);

        Task RegisterForPrediction(IGapFillingSession session, IGapFillingStateList list, Func<Task<bool>> onFinish);
        Task GapFillingSubcategorize(IGapFillingStateList gfList);
    }
}
