// Stand-in for the Android side: device information.
namespace com.teldalin.game
{
    public class DeviceCore
    {
        public static DeviceCore getInstance() => new DeviceCore();

        public DeviceInfo getDeviceInfo() => new DeviceInfo();
    }

    /// <summary>
    /// Each field holds a fixed value in this stub, where a device reports its own.
    /// </summary>
    public class DeviceInfo
    {
        public string imei = "";
        public string oaid = "00000000-0000-0000-0000-000000000000";
        public string osVersion = "13";
        public string androidId = "standin-android-id";
        public string brand = "StandIn";
    }
}
