/*
 * Metadata naming a theme and the path of its resource dictionary.
 */
namespace Toolbox.Infrastructure.Extensibility
{
    public interface IToolboxThemeMetadata
    {
        string Name { get; }
        string ResourceDictionaryPath { get; }
    }
}
