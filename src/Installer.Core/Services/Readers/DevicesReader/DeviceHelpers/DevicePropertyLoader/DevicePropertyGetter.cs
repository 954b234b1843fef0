/*
 * Reads device properties through SetupDiGetDeviceProperty and caches the non-null values per
 * property and device instance. TryGetProperty checks the cache, queries the device under a lock
 * on a miss, and casts the cached object to the requested type. GetProperty does the native
 * two-step read and chooses a parser from the property type the API reports. The cache lives as
 * long as the instance, and entries are only ever added.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Installer.WindowsAPI.APIs.DeviceManagerApi;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using static PInvoke.SetupApi;
using System.Runtime.InteropServices;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DevicePropertyLoader
{
    public class DevicePropertyGetter : IDevicePropertyGetter
    {
        /// <summary>
        /// Keyed by property key and DevInst; because entries are never removed, a key found
        /// present outside the lock stays readable.
        /// </summary>
        private readonly IDictionary<(GenericDevicePropertyKey, uint), object> _propertyCache
            = new ConcurrentDictionary<(GenericDevicePropertyKey, uint), object>();

        private readonly object _syncObject = new object();

        /// <summary>
        /// Property types without a handler make GetProperty return null; Null and None produce a
        /// property with a null value, which is not cached either.
        /// </summary>
        private static readonly IDictionary<DevPropType,
            Func<GenericDevicePropertyKey, IntPtr, uint, DeviceProperty>> PropertyHandlers
            = new Dictionary<DevPropType, Func<GenericDevicePropertyKey, IntPtr, uint, DeviceProperty>>
            {
                { DevPropType.Null, (key, p, bufferLength) => new DeviceProperty(key, null) },
                { DevPropType.None, (key, p, bufferLength) => new DeviceProperty(key, null) },
                { DevPropType.TypeBoolean, (key, p, bufferLength) => new DeviceProperty(key, DevicePropertyParsers.ParseBoolean(p, bufferLength)) },
                { DevPropType.TypeUint32, (key, p, bufferLength) => new DeviceProperty(key, DevicePropertyParsers.ParseUInt32(p, bufferLength)) },
                { DevPropType.TypeString, (key, p, bufferLength) => new DeviceProperty(key, DevicePropertyParsers.ParseString(p, bufferLength)) },
                { DevPropType.StringList, (key, p, bufferLength) => new DeviceProperty(key, DevicePropertyParsers.ParseStringList(p, bufferLength)) },
                { DevPropType.TypeGuid, (key, p, bufferLength) => new DeviceProperty(key, DevicePropertyParsers.ParseGuid(p, bufferLength)) }
            };

        public T TryGetProperty<T>(GenericDevicePropertyKey property, DeviceInfoSet deviceInfoSet, SP_DEVINFO_DATA deviceInfo)
        {
            if (property is null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            var cacheKey = (property, deviceInfo.DevInst);
            if (!_propertyCache.ContainsKey(cacheKey))
            {
                lock (_syncObject)
                {
                    // Second check inside the lock keeps two threads that both missed from
                    // querying the same property twice.
                    if (!_propertyCache.ContainsKey(cacheKey))
                    {
                        var deviceProperty = GetProperty(property, deviceInfoSet, deviceInfo);
                        // Missing or null-valued properties are not cached, so every later call
                        // for them queries the device again.
                        if (!(deviceProperty is null) && !(deviceProperty.Value is null))
                        {
                            _propertyCache[cacheKey] = deviceProperty.Value;
                        }
                    }
                }
            }
            if (_propertyCache.ContainsKey(cacheKey))
            {
                // The cast throws InvalidCastException when T does not match the stored value's
                // type, for example asking for int when a uint was stored; the loaders catch this.
                return (T)_propertyCache[cacheKey];
            }
            return default(T);
        }

        private static unsafe DeviceProperty GetProperty(GenericDevicePropertyKey property, DeviceInfoSet deviceInfoSet, SP_DEVINFO_DATA deviceInfo)
        {
            if (property is null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            var key = property.PropertyKey;
            uint propertyType = 0;
            uint requiredSize = 0;
            // The first call passes no buffer; it only learns the required size and the property
            // type.
            SetupDiGetDeviceProperty(deviceInfoSet.Handle, &deviceInfo, &key, &propertyType, null, 0, &requiredSize, 0);

            var bufferSize = requiredSize;
            // The buffer has exactly the reported size and is freed in finally even if a parser
            // throws, so each handler must turn the bytes into a managed value before returning.
            var pointer = Marshal.AllocHGlobal((int)bufferSize);
            try
            {
                SetupDiGetDeviceProperty(deviceInfoSet.Handle, &deviceInfo, &key, &propertyType, (byte*)pointer, bufferSize, &requiredSize, 0);

                if (PropertyHandlers.ContainsKey((DevPropType)propertyType))
                {
                    return PropertyHandlers[(DevPropType)propertyType].Invoke(property, pointer, bufferSize);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(pointer);
            }
            return null;
        }
    }
}
