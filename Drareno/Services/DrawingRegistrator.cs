/*
 * Registers the singleton color, pen, brush, font and image containers as the matching drawing
 * services in a registry, and removes them again. The registered flag is static and so shared by
 * every instance: a second RegisterServices call does nothing until UnregisterServices has run,
 * and Registered reports the same state from any instance.
 */
using Drareno.Drawing;

namespace Drareno.Services {
    public class DrawingRegistrator : IServiceRegistrator {

        private static bool _registered = false;

        public DrawingRegistrator() {
        }
        public bool Registered {
            get { return _registered; }
        }
        public void RegisterServices(IServiceRegistry registry) {
            // Calls made through the same instance are serialized by this lock.
            lock (this) {
                if (!_registered) {
                    Logger.LogInfo(this, "RegisterServices", "Register DrawingContainers");

                    _registered = true;
                    registry.RegisterService(typeof(Drawing.IColorService), ColorContainer.Instance);
                    registry.RegisterService(typeof(Drawing.IPenService), PenContainer.Instance);
                    registry.RegisterService(typeof(Drawing.IBrushService), BrushContainer.Instance);
                    registry.RegisterService(typeof(Drawing.IFontService), FontContainer.Instance);
                    registry.RegisterService(typeof(Drawing.IImageService), ImageContainer.Instance);
                }
            }
        }
        public void UnregisterServices(IServiceRegistry registry) {
            lock (this) {
                if (_registered) {
                    Logger.LogInfo(this, "UnregisterServices", "Unregister DrawingContainers");

                    registry.UnregisterService(typeof(Drawing.IColorService), ColorContainer.Instance);
                    registry.UnregisterService(typeof(Drawing.IPenService), PenContainer.Instance);
                    registry.UnregisterService(typeof(Drawing.IBrushService), BrushContainer.Instance);
                    registry.UnregisterService(typeof(Drawing.IFontService), FontContainer.Instance);
                    registry.UnregisterService(typeof(Drawing.IImageService), ImageContainer.Instance);
                    _registered = false;
                }
            }
        }
    }
}
