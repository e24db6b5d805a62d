/*
 * Lazily creates one StructureMap container on first read and hands that same instance to every
 * later caller.
 */
using StructureMap;
using StructureMap.Pipeline;
using Container = StructureMap.Container;

namespace RENDALOR.StructureMap {
    public static class StructureMapContainer {
        private static IContainer _container;
        public static IContainer Container {
            // Once assigned, _container is returned unchanged on each later read.
            get => _container ?? (_container = new Container());
        }
    }
}
