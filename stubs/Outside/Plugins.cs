// Stand-in for the Plugin.Connectivity, Plugin.Media and Plugin.Permissions plugins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;

namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();

        // True when a network interface other than loopback is up.
        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();

        // True when a TCP connection to host:port opens within msTimeout. The host may be a URL;
        // a port written in the URL is used in place of the given one.
        public async Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000)
        {
            if (Uri.TryCreate(host, UriKind.Absolute, out var uri))
            {
                host = uri.Host;
                if (!uri.IsDefaultPort)
                    port = uri.Port;
            }
            using (var client = new TcpClient())
            {
                var connect = client.ConnectAsync(host, port);
                return await Task.WhenAny(connect, Task.Delay(msTimeout)) == connect && client.Connected;
            }
        }
    }
}

namespace Plugin.Media
{
    // No camera here: no photo is taken.
    public class CrossMedia
    {
        public static CrossMedia Current { get; } = new CrossMedia();

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            return Task.FromResult<MediaFile>(null);
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
    }

    // No photo is ever taken here, so no MediaFile exists.
    public abstract class MediaFile
    {
        public abstract Stream GetStream();
    }
}

namespace Plugin.Permissions
{
    // Nothing here asks the user: every permission is granted.
    public class CrossPermissions
    {
        public static CrossPermissions Current { get; } = new CrossPermissions();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            return Task.FromResult(PermissionStatus.Granted);
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var results = new Dictionary<Permission, PermissionStatus>();
            foreach (var permission in permissions)
                results[permission] = PermissionStatus.Granted;
            return Task.FromResult(results);
        }
    }
}

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Phone }

    public enum PermissionStatus { Granted }
}
