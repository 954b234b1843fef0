/*
 * Mirrors the native DEVPROPTYPE values as a uint flags enum. Each value has a low base-type part
 * and a modifier part for arrays and lists, and the masks split the two apart.
 */
namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DevicePropertyLoader;

/// <summary>
/// Native DEVPROPTYPE enum.
/// https://learn.microsoft.com/en-us/windows/win32/api/devpropdef/ne-devpropdef-devproptype
/// </summary>
[Flags]
public enum DevPropType : uint
{
    // Array modifier
    ModArray = 0x00001000,

    // List modifier
    ModList = 0x00002000,
    None = 0x00000000,
    Null = 0x00000001,
    Sbyte = 0x00000002,
    Byte = 0x00000003,
    TypeInt16 = 0x00000004,
    TypeUint16 = 0x00000005,
    TypeInt32 = 0x00000006,
    TypeUint32 = 0x00000007,
    TypeInt64 = 0x00000008,
    TypeUint64 = 0x00000009,
    TypeFloat = 0x0000000A,
    TypeDouble = 0x0000000B,
    TypeDecimal = 0x0000000C,
    TypeGuid = 0x0000000D,
    Currency = 0x0000000E,
    Date = 0x0000000F,
    FileTime = 0x00000010,
    TypeBoolean = 0x00000011,
    TypeString = 0x00000012,
    /// <summary>
    /// 0x2012 &amp; DevPropMaskType gives 0x012, which is TypeString; 0x2012 &amp;
    /// DevPropMaskTypeMod gives 0x2000, which is ModList.
    /// </summary>
    StringList = 0x00002012, // DEVPROP_TYPE_STRING | DEVPROP_TYPEMOD_LIST 
    SecurityDescriptor = 0x00000013,
    SecurityDescriptorString = 0x00000014,
    DevPropKey = 0x00000015,
    Devproptype = 0x00000016,
    /// <summary>
    /// 0x1003 masks to Byte (0x003) plus ModArray (0x1000).
    /// </summary>
    Binary = 0x00001003, // DEVPROP_TYPE_BYTE |  DEVPROP_TYPEMOD_ARRAY
    Error = 0x00000017,
    NtStatus = 0x00000018,
    StringIndirect = 0x00000019,
    /// <summary>
    /// Shares 0x19 with StringIndirect, so formatting that value may print either name.
    /// </summary>
    MaxDevPropType = 0x00000019,
    /// <summary>
    /// Same value as ModList.
    /// </summary>
    MaxDevPropTypeMod = 0x00002000, // DEVPROP_TYPEMOD_LIST
    DevPropMaskType = 0x00000FFF, // DEVPROP_MASK_TYPE 
    DevPropMaskTypeMod = 0x0000F000, // DEVPROP_MASK_TYPEMOD 
}
