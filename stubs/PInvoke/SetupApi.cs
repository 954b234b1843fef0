// Stand-in for the NuGet package PInvoke.SetupApi (not served here): the SetupDi types and SetupDiGetDeviceProperty,
// answering from the device tree a DeviceInfoSet read (see DeviceManagerApi.cs). A first call with no buffer reports the
// property's type and size, a second one fills the buffer; a device without the property reports DEVPROP_TYPE_EMPTY.
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using Installer.WindowsAPI.APIs.DeviceManagerApi;

namespace PInvoke;

public static class SetupApi
{
    private const uint DevPropTypeEmpty = 0x0;
    private const uint DevPropTypeUInt32 = 0x7;
    private const uint DevPropTypeBoolean = 0x11;
    private const uint DevPropTypeString = 0x12;
    private const uint DevPropTypeStringList = 0x2012;

    public struct SP_DEVINFO_DATA
    {
        public Guid ClassGuid;
        public uint DevInst;
    }

    public struct DEVPROPKEY
    {
        public Guid fmtid;
        public uint pid;
    }

    public class SafeDeviceInfoSetHandle : SafeHandle
    {
        internal SafeDeviceInfoSetHandle(IReadOnlyList<JsonElement> devices)
            : base(IntPtr.Zero, true)
        {
            Devices = devices;
            SetHandle(new IntPtr(1));
        }

        internal IReadOnlyList<JsonElement> Devices { get; }

        public override bool IsInvalid => handle == IntPtr.Zero;

        /// <summary>
        /// Releasing frees nothing in this stub, unlike the real handle, whose release destroys the
        /// device information set.
        /// </summary>
        protected override bool ReleaseHandle() => true;
    }

    public static unsafe bool SetupDiGetDeviceProperty(
        SafeDeviceInfoSetHandle deviceInfoSet,
        SP_DEVINFO_DATA* deviceInfoData,
        DEVPROPKEY* propertyKey,
        uint* propertyType,
        byte* propertyBuffer,
        uint propertyBufferSize,
        uint* requiredSize,
        uint flags)
    {
        // DevInst is used here as an index into the stub's device list, and flags is ignored; in
        // the real function DevInst is a device node handle and flags must be zero.
        JsonElement device = deviceInfoSet.Devices[(int)deviceInfoData->DevInst];
        (uint type, byte[] content) = DevicePropertiesRepository.NameOf(*propertyKey) is { } name &&
                                      device.TryGetProperty(name, out JsonElement value)
            ? Encode(value)
            : (DevPropTypeEmpty, []);

        *propertyType = type;
        *requiredSize = (uint)content.Length;
        if (propertyBuffer == null || propertyBufferSize < content.Length)
        {
            // Returns false without setting a last Win32 error, where the real function reports
            // ERROR_INSUFFICIENT_BUFFER.
            return false;
        }

        content.CopyTo(new Span<byte>(propertyBuffer, content.Length));
        return type != DevPropTypeEmpty;
    }

    private static (uint Type, byte[] Content) Encode(JsonElement value) => value.ValueKind switch
    {
        JsonValueKind.String => (DevPropTypeString, Encoding.Unicode.GetBytes(value.GetString() + "\0")),
        JsonValueKind.Array => (DevPropTypeStringList,
            Encoding.Unicode.GetBytes(string.Concat(value.EnumerateArray().Select(item => item.GetString() + "\0")) + "\0")),
        JsonValueKind.Number => (DevPropTypeUInt32, BitConverter.GetBytes(value.GetUInt32())),
        JsonValueKind.True or JsonValueKind.False => (DevPropTypeBoolean, [value.GetBoolean() ? (byte)0xFF : (byte)0]),
        _ => (DevPropTypeEmpty, []),
    };
}
