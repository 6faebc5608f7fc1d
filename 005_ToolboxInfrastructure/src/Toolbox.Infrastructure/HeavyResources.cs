/*
 * Holds one shared IuclidSectionTree; the property stays null until Load is called, and each Load
 * call replaces the tree with a new instance.
 */
using RENDALOR.Toolbox.IUCLID.Models;

namespace Toolbox.Infrastructure
{
    public static class HeavyResources
    {
        static IuclidSectionTree iuclidEndpointTree;
        public static void Load()
        {
            IuclidEndpointTree = new IuclidSectionTree();
        }

        public static IuclidSectionTree IuclidEndpointTree
        {
            get { return iuclidEndpointTree; }
            private set { iuclidEndpointTree = value; }
        }
    }
}
