/*
 * Codes used by the connectors. An unset LastError field holds NET_ERROR_CONNECTING, its first
 * member with value zero.
 */
namespace DeviceConnections
{
    public enum DevicesType
    {
        LED_PANEL
    }

    public enum TimeTrackDevicesType
    {
        LED_PANEL
    }

    public enum LastError
    {
        NET_ERROR_CONNECTING,
        ERROR_DISCONNECTING,
        ERROR_RESTART,
        ERROR_UNLOCKING_DOOR_SOLENOID,
        ERROR_SETTING_ACCESS_PERIODS_TO_USER
    }
}
