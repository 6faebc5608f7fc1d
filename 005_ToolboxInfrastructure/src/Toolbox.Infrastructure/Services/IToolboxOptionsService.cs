/*
 * Registers option pages, each made of an IOption, a view Type, a DynamicString label and a visual
 * order. Register places a page under a parent id and returns a string id. GetIdForRoot gives the
 * string id for a ToolboxOptionRoot.
 */
using System;
using System.Collections.Generic;
using RENDALOR.OptionsDefinitions.Abstraction;
using RENDALOR.Localization;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxOptionsService
    {
        string Register(IOption optionTarget, Type viewType, string parentID, DynamicString label, int visualOrder);

        string GetIdForRoot(ToolboxOptionRoot type);

        void RegisterRoot(IOption optionTarget, Type viewType, string rootId, DynamicString label, int visualOrder);

        void RegisterDataMatrixOptions(IOption opt);

        bool ShowOptions();

        bool ReplaceOption(IOption toReplace, IOption replacement);

        HashSet<Guid> GetHiddenToolboxObjects();
    }
}
