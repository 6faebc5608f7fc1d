/*
 * Declares a units module marked for both server and client, exposing default unit family groups
 * and serializers for custom families and custom transforms as services.
 */
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.CustomTransformation;
namespace Toolbox.General.System
{
    [ToolboxServerModule(true, false, "Unit intepreter")]
    [ToolboxClientModule(true, false, "Unit intepreter")]
    public interface IToolboxUnitsModule : IToolboxModule, IToolboxModuleAbout
    {
        [ToolboxService]
        IFamilyGroup DefaultGroups();

        [ToolboxService]
        ICustomFamilySerializator CuctomFamilyConverter();
        
        [ToolboxService]
        ICustomTransformJsonSerializator CustomTransformConverter();
    }
}
