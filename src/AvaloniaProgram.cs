/*
 * Configures the Avalonia Win32 backend from user options and, after setup, reports which
 * rendering and composition modes Avalonia actually chose. BuildAvaloniaApp starts from the
 * default mode lists of a fresh Win32PlatformOptions, removes the modes the options disable,
 * applies fallbacks and passes the result to the builder. The two TryGet methods read services
 * from Avalonia's locator through UnsafeAccessor, because its Current property and GetService
 * method are not public, and classify those services by runtime type name. They only give useful
 * results once the app has been set up.
 */
#nullable enable
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Skia;
using Avalonia.Win32;
using Daldevel.Utils;

namespace Daldevel.RemoteDesktopManager
{
    // ReSharper disable once InconsistentNaming
    internal static class AvaloniaProgram
    {
        /// <summary>
        /// Finer than Win32RenderingMode: it splits ANGLE into its Direct3D 9 and 11 back ends and
        /// adds Custom, so detection can report which graphics implementation is actually running.
        /// </summary>
        internal enum Win32ActiveRenderingMode
        {
            // Platform graphics is configured by a non-standard interface implementation.
            Custom = 0,
            // Avalonia software rasterization.
            Software = 1,
            // Avalonia ANGLE Direct3D 9 EGL.
            AngleEglD3D9 = 2,
            // Avalonia ANGLE Direct3D 11 EGL.
            AngleEglD3D11 = 3,
            // Avalonia WGL.
            Wgl = 4,
            // Avalonia Vulkan.
            Vulkan = 5
        }

        /// <summary>
        /// Binds to the non-public GetService on the resolver instance; if the name no longer
        /// matches, the call throws MissingMethodException, which GetAvaloniaLocatorService
        /// catches.
        /// </summary>
        [UnsafeAccessor(UnsafeAccessorKind.Method, Name = "GetService")]
        static extern object GetAvaloniaDependencyService(IAvaloniaDependencyResolver avaloniaLocator, Type serviceType);

        /// <summary>
        /// For a static accessor the first parameter only identifies the declaring type, so callers
        /// pass null; get_Current is the getter of the locator's Current property.
        /// </summary>
        [UnsafeAccessor(UnsafeAccessorKind.StaticMethod, Name = "get_Current")]
        static extern IAvaloniaDependencyResolver GetCurrentAvaloniaLocator(AvaloniaLocator nullLocator);

        internal static AppBuilder BuildAvaloniaApp()
        {
            var builder = AppBuilder.Configure<Daldevel.AvaloniaUI.AvaloniaApp>()
                .UseSkia()
                .RegisterActiproLicense("Daldevel Inc.", "YOUR-ACTIPRO-LICENSE-KEY")
                .UseWin32();

            var win32Options = new Win32PlatformOptions();
            // Copies the default lists so entries can be removed while the rest keep their default
            // order; removing a mode that is not present does nothing.
            var renderingModes = win32Options.RenderingMode.ToList();
            var compositionModes = win32Options.CompositionMode.ToList();

            // Filter options based on user preferences
            if (!Daldevel.RemoteDesktopManager.Managers.OptionManager.Options.AvaloniaEnableWin32RenderingModeAngleEgl)
                renderingModes.Remove(Win32RenderingMode.AngleEgl);
            if (!Daldevel.RemoteDesktopManager.Managers.OptionManager.Options.AvaloniaEnableWin32RenderingModeSoftware)
                renderingModes.Remove(Win32RenderingMode.Software);
            if (!Daldevel.RemoteDesktopManager.Managers.OptionManager.Options.AvaloniaEnableWin32RenderingModeWgl)
                renderingModes.Remove(Win32RenderingMode.Wgl);
            if (!Daldevel.RemoteDesktopManager.Managers.OptionManager.Options.AvaloniaEnableWin32RenderingModeVulkan)
                renderingModes.Remove(Win32RenderingMode.Vulkan);

            // Fallback if everything is removed
            if (renderingModes.IsEmpty())
                renderingModes = [Win32RenderingMode.Software];

            if (!Daldevel.RemoteDesktopManager.Managers.OptionManager.Options.AvaloniaEnableWinUIComposition)
                compositionModes.Remove(Win32CompositionMode.WinUIComposition);
            if (!Daldevel.RemoteDesktopManager.Managers.OptionManager.Options.AvaloniaEnableDirectComposition)
                compositionModes.Remove(Win32CompositionMode.DirectComposition);
            if (!Daldevel.RemoteDesktopManager.Managers.OptionManager.Options.AvaloniaEnableLowLatencyDxgiSwapChain)
                compositionModes.Remove(Win32CompositionMode.LowLatencyDxgiSwapChain);
            if (!Daldevel.RemoteDesktopManager.Managers.OptionManager.Options.AvaloniaEnableRedirectionSurface)
                compositionModes.Remove(Win32CompositionMode.RedirectionSurface);

            // WS2016 does not like DComp
            var osVersion = Environment.OSVersion.Version;
            // Example: with Major 10 and Build 14393 the list becomes RedirectionSurface even if
            // other modes remain, while Build 17763 keeps the filtered list. An empty list also
            // falls back to RedirectionSurface.
            if (compositionModes.IsEmpty() || (osVersion.Major == 10 && osVersion.Build <= 14393))
                compositionModes = [Win32CompositionMode.RedirectionSurface];

            // The new options object carries only the two filtered lists; every other setting
            // keeps its default, and CustomPlatformGraphics is not set here.
            builder.With(new Win32PlatformOptions
            {
                CompositionMode = compositionModes,
                RenderingMode = renderingModes
            });

            return builder;
        }

        internal static bool TryGetActiveWin32CompositionMode([NotNullWhen(true)] out Win32CompositionMode? win32CompositionMode)
        {
            // Only ANGLE on Direct3D 11 is checked further; any other or undetectable rendering
            // mode is reported as RedirectionSurface with success.
            if (!TryGetActiveWin32RenderingMode(out var renderingMode) || renderingMode != Win32ActiveRenderingMode.AngleEglD3D11)
            {
                win32CompositionMode = Win32CompositionMode.RedirectionSurface;
                return true;
            }

            var renderTimer = GetAvaloniaLocatorService<global::Avalonia.Rendering.IRenderTimer>();

            // Without a render timer, including when the locator cannot be reached, the mode is
            // unknown, so the result is null and false.
            if (renderTimer == null)
            {
                win32CompositionMode = null;
                return false;
            }

            // The render timer's runtime type name shows which compositor connection was created;
            // an unrecognised name maps to RedirectionSurface.
            win32CompositionMode = renderTimer.GetType().Name switch
            {
                "WinUiCompositorConnection" => Win32CompositionMode.WinUIComposition,
                "DirectCompositionConnection" => Win32CompositionMode.DirectComposition,
                "DxgiConnection" => Win32CompositionMode.LowLatencyDxgiSwapChain,
                _ => Win32CompositionMode.RedirectionSurface
            };

            return true;
        }

        internal static bool TryGetActiveWin32RenderingMode([NotNullWhen(true)] out Win32ActiveRenderingMode? win32RenderingMode)
        {
            // When no graphics service is found, including when the locator is unreachable, Custom
            // is chosen if the registered options carry CustomPlatformGraphics, else Software. An
            // unknown type name yields null, so the method returns false.
            win32RenderingMode = GetAvaloniaLocatorService<global::Avalonia.Platform.IPlatformGraphics>()?.GetType().Name switch
            {
                "D3D9AngleWin32PlatformGraphics" => Win32ActiveRenderingMode.AngleEglD3D9,
                "D3D11AngleWin32PlatformGraphics" => Win32ActiveRenderingMode.AngleEglD3D11,
                "WglPlatformOpenGlInterface" => Win32ActiveRenderingMode.Wgl,
                "VulkanPlatformGraphics" => Win32ActiveRenderingMode.Vulkan,
                null when GetAvaloniaLocatorService<Win32PlatformOptions>()?.CustomPlatformGraphics != null => Win32ActiveRenderingMode.Custom,
                null => Win32ActiveRenderingMode.Software,
                _ => null
            };

            return win32RenderingMode.HasValue;
        }

        /// <summary>
        /// Any failure reaching the locator, such as the accessor not finding its member, becomes
        /// null so callers treat it as unknown.
        /// </summary>
        private static IAvaloniaDependencyResolver? AvaloniaLocator()
        {
            try
            {
                return GetCurrentAvaloniaLocator(null);
            }
            catch
            {
                return null;
            }
        }

        private static T? GetAvaloniaLocatorService<T>() where T : class
        {
            var avaloniaLocator = AvaloniaLocator();

            if (avaloniaLocator == null)
                return null;

            try
            {
                // The as cast gives null when the service is absent or of another type; exceptions
                // from GetService are folded into null as well.
                return GetAvaloniaDependencyService(avaloniaLocator, typeof(T)) as T;
            }
            catch
            {
                return null;
            }
        }
    }
}
