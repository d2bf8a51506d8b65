/*
 * Derives one machine-wide hardware ID from weighted identity values read from the registry, WMI,
 * Linux system files and network interfaces, and keeps it cached in memory and on disk.
 * GetHardwareId first checks the in-memory dictionary, then several cache files, and only on a
 * miss collects fingerprint parts, tops them up with a generated persistent ID when their total
 * weight is too low, hashes the joined parts with SHA-256 and formats the hash as six hyphenated
 * groups. Every raw value passes through CleanValue before it can become a part, so parts that are
 * too short, too long, digit-free or generic are dropped. Container and virtual machine detection
 * results are computed once and held in static nullable flags until ClearCache resets them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace track.infrastructure.licensing.Infrastructure
{
    /// <summary>
    /// Reusable hardware identification shared across applications on the same machine.
    /// </summary>
    public static class HardwareIdProvider
    {
        /// <summary>
        /// Base name for the shared cache file, the persistent ID files and the container override
        /// variable; changing it moves every on-disk location and so yields a new ID on machines
        /// that already have one cached.
        /// </summary>
        private const string SharedIdentityName = "dalbevia";

        /// <summary>
        /// Substrings that make CleanValue reject a value, matched anywhere and ignoring case, so a
        /// value such as "PC12345678" is dropped even though it is long enough and has digits.
        /// </summary>
        private static readonly string[] NonUniqueKeywords =
        {
            "ASUS", "DELL", "HP", "LENOVO", "ACER", "MSI", "PRODUCT", "SYSTEM",
            "DESKTOP", "PC", "LAPTOP", "COMPUTER", "DEFAULT", "O.E.M", "OEM",
            "TOBEFILLEDBYOEM", "TO BE FILLED", "UNKNOWN", "NONE"
        };

        /// <summary>
        /// Holds only the "hardwareId_shared" entry; every access is wrapped in CacheLock.
        /// </summary>
        private static readonly Dictionary<string, object> Cache = new Dictionary<string, object>();
        private static readonly object CacheLock = new object();

        /// <summary>
        /// Optional; every log call uses the null-conditional operator, so with no logger set
        /// nothing is logged and nothing throws.
        /// </summary>
        private static ILogger _logger;
        /// <summary>
        /// Null means not yet checked; after the first detection the value is reused until
        /// ClearCache, including a false stored after a detection error.
        /// </summary>
        private static bool? _isVirtualMachine;
        private static bool? _isContainerized;

        /// <summary>
        /// Replaces the logger used by all later calls; passing null turns logging off.
        /// </summary>
        public static void SetLogger(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Clears in-memory cached values.
        /// </summary>
        public static void ClearCache()
        {
            // Only in-memory state is reset; the cache files stay, so the next GetHardwareId call
            // normally reloads the same ID from disk rather than recomputing it.
            lock (CacheLock)
            {
                Cache.Clear();
                _isVirtualMachine = null;
                _isContainerized = null;
            }
        }

        /// <summary>
        /// Gets the shared DalbeVia hardware ID.
        ///
        /// The appName is only used to locate legacy cache files; it is not
        /// mixed into the hardware ID. The same physical machine therefore returns
        /// the same Hardware ID for all applications.
        /// </summary>
        public static string GetHardwareId(string appName)
        {
            // A null or blank name becomes "app" so the legacy cache path lookup always has a name
            // to build paths from.
            var normalizedAppName = NormalizeAppName(appName);

            lock (CacheLock)
            {
                // Fast path: once an ID has been loaded or generated in this process, later calls
                // return it without touching disk or hardware.
                if (Cache.TryGetValue("hardwareId_shared", out var cached))
                    return (string)cached;
            }

            // A valid cached file wins over fresh hardware reads, so a machine keeps its ID even
            // when hardware values change later, until every cache file is removed or invalid.
            var persisted = LoadPersistentCache(normalizedAppName);
            if (!string.IsNullOrWhiteSpace(persisted))
            {
                _logger?.LogDebug("Hardware ID loaded from persistent cache");
                lock (CacheLock)
                {
                    Cache["hardwareId_shared"] = persisted;
                }
                return persisted;
            }

            var fingerprintParts = new List<FingerprintPart>();

            // The container check is cached after its first call, so calling it again for the
            // weight threshold below repeats no file or environment checks.
            if (IsContainerized())
            {
                // For containers we use a stable container identity. This is more honest than
                // trying to read host-only firmware identifiers from inside the container.
                AddPart(fingerprintParts, "ContainerId", GetContainerSafeId(), weight: 200);
            }
            else
            {
                // The anchor parts are added before the reinforcement parts, but order here does
                // not matter because BuildPayload sorts the parts by weight and name.
                AddOperatingSystemAnchorParts(fingerprintParts);
                AddHardwareReinforcementParts(fingerprintParts);
            }

            // Worked numbers: on Windows, MachineGuid (120) plus SMBIOS UUID (90) gives 210 and
            // passes 160; MachineGuid alone plus CPU ID (60) gives 180 and passes; MachineGuid
            // alone gives 120 and triggers the fallback. In a container a non-empty container ID
            // gives 200, which passes 150.
            var minimumWeight = IsContainerized() ? 150 : 160;
            // Parts with empty values were never added by AddPart, so this sum only counts values
            // that survived cleaning.
            var currentWeight = fingerprintParts.Sum(part => part.Weight);

            if (currentWeight < minimumWeight)
            {
                // Last fallback: a persistent generated value. It is stored on disk, cached,
                // and reused across applications instead of being regenerated for every app.
                AddPart(fingerprintParts, "PersistentFallback", GetPersistentMachineId(), weight: 200);
            }

            // With no parts at all the payload is the empty string, which still hashes to a
            // full-length digest and so still yields a 29-character ID.
            var payload = BuildPayload(fingerprintParts);
            var fullHash = ComputeSha256(payload);
            var hardwareId = FormatHardwareId(fullHash);

            // Written only to the shared cache path, whichever legacy path might have existed; a
            // failed write is logged and ignored, so the ID is still returned and stays cached in
            // memory.
            SavePersistentCache(hardwareId);

            lock (CacheLock)
            {
                Cache["hardwareId_shared"] = hardwareId;
            }

            _logger?.LogDebug("Hardware ID generated: {HardwareId}", hardwareId);
            return hardwareId;
        }

        /// <summary>
        /// Windows and Linux each contribute a machine ID (120) and a firmware UUID (90); any other
        /// platform only tries GetMachineUuid, which returns empty outside Windows and Linux.
        /// </summary>
        private static void AddOperatingSystemAnchorParts(List<FingerprintPart> fingerprintParts)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // GetWindowsMachineGuid falls back to the same WMI UUID that GetMachineUuid reads,
                // so when the registry read fails both parts can carry the same value.
                AddPart(fingerprintParts, "WindowsMachineGuid", GetWindowsMachineGuid(), weight: 120);
                AddPart(fingerprintParts, "SmbiosUuid", GetMachineUuid(), weight: 90);
                return;
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                AddPart(fingerprintParts, "LinuxMachineId", GetLinuxMachineId(), weight: 120);
                AddPart(fingerprintParts, "DmiProductUuid", GetLinuxDmiProductUuid(), weight: 90);
                return;
            }

            AddPart(fingerprintParts, "GenericMachineUuid", GetMachineUuid(), weight: 90);
        }

        /// <summary>
        /// Adds lower-weight values that strengthen the anchors; together CPU, disk, BIOS and board
        /// can add up to 180, so they can reach the threshold alone when no OS anchor is readable.
        /// </summary>
        private static void AddHardwareReinforcementParts(List<FingerprintPart> fingerprintParts)
        {
            AddPart(fingerprintParts, "CpuId", GetCpuId(), weight: 60);
            AddPart(fingerprintParts, "DiskSerial", GetDiskSerial(), weight: 60);
            AddPart(fingerprintParts, "BiosSerial", GetBiosSerial(), weight: 30);
            AddPart(fingerprintParts, "BoardSerial", GetBoardSerial(), weight: 30);

            // On physical machines all stable MACs are used; on VMs only the primary MAC.
            if (!IsVirtualMachine())
            {
                // A physical machine with several interfaces hashes all of their MACs, so adding
                // or removing an active adapter changes this part.
                AddPart(fingerprintParts, "MacAddresses", GetMacAddresses(), weight: 10);
            }
            else
            {
                // On a VM only the single highest-ranked adapter is used, at half the weight of
                // the physical-machine MAC list.
                var primaryMac = GetPrimaryMacAddress();
                if (!string.IsNullOrWhiteSpace(primaryMac))
                {
                    AddPart(fingerprintParts, "PrimaryMacAddress", primaryMac, weight: 5);
                }
            }
        }

        /// <summary>
        /// Only the legacy cache lookup depends on this value; it never reaches the fingerprint
        /// payload.
        /// </summary>
        private static string NormalizeAppName(string appName)
        {
            var value = (appName ?? string.Empty).Trim();
            if (string.IsNullOrWhiteSpace(value))
                value = "app";

            return value;
        }

        /// <summary>
        /// Builds the hash input as "Name:VALUE" units joined by '|', ordered by descending weight
        /// and then by name ignoring case, so the ID depends only on which parts exist and not on
        /// the order they were added.
        /// </summary>
        private static string BuildPayload(List<FingerprintPart> fingerprintParts)
        {
            // Example on Windows: "WindowsMachineGuid:..." (120), "SmbiosUuid:..." (90), then
            // "CpuId:..." before "DiskSerial:..." at 60, and "BiosSerial:..." before
            // "BoardSerial:..." at 30.
            var units = fingerprintParts
                .Where(part => !string.IsNullOrWhiteSpace(part.Value))
                .OrderByDescending(part => part.Weight)
                .ThenBy(part => part.Name, StringComparer.OrdinalIgnoreCase)
                .Select(part => $"{part.Name}:{part.Value.Trim().ToUpperInvariant()}");

            return string.Join("|", units);
        }

        /// <summary>
        /// Central gate for every part: the value is cleaned here even if the getter already
        /// cleaned it, and a part whose value cleans to empty is skipped, contributing neither
        /// payload text nor weight.
        /// </summary>
        private static void AddPart(List<FingerprintPart> fingerprintParts, string name, string value, int weight)
        {
            var cleanValue = CleanValue(value);
            if (string.IsNullOrWhiteSpace(cleanValue))
                return;

            fingerprintParts.Add(new FingerprintPart
            {
                Name = name,
                Value = cleanValue,
                Weight = weight
            });
        }

        /// <summary>
        /// Takes the first 24 hex characters of the digest and splits them into six groups of four,
        /// for example "A1B2C3D4E5F6..." becomes "A1B2-C3D4-E5F6-...", which is 24 + 5 = 29
        /// characters and matches ValidateHardwareId.
        /// </summary>
        private static string FormatHardwareId(string fullHash)
        {
            if (string.IsNullOrWhiteSpace(fullHash))
                return string.Empty;

            fullHash = fullHash.ToUpperInvariant();
            // Input shorter than 24 characters is returned unformatted; ComputeSha256 always
            // yields 64 characters, so this branch is not reached from GetHardwareId.
            if (fullHash.Length < 24)
                return fullHash;

            var slice = fullHash.Substring(0, 24);
            var groups = Enumerable.Range(0, 6)
                .Select(groupIndex => slice.Substring(groupIndex * 4, 4));

            return string.Join("-", groups);
        }

        /// <summary>
        /// Returns an uppercase string of letters, digits and inner hyphens, or empty when the
        /// value is unusable. Example: " abc-123:xyz " trims to "abc-123:xyz", uppercases to
        /// "ABC-123:XYZ", filters to "ABC-123XYZ" (10 characters, has digits, no keyword), and is
        /// kept.
        /// </summary>
        private static string CleanValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            value = value.Trim();

            // Do not allow our own payload delimiter to be injected through a value.
            if (value.Contains("|"))
                return string.Empty;

            // Uppercasing before filtering makes the output independent of how the source formats
            // letter case, such as a registry GUID versus a WMI UUID.
            value = value.ToUpperInvariant();

            var filtered = new string(value
                .Where(character => char.IsLetterOrDigit(character) || character == '-')
                .ToArray());

            // Leading and trailing hyphens are stripped after filtering, so characters removed by
            // the filter cannot leave a dangling hyphen in the result.
            filtered = filtered.Trim('-');

            // Limits apply after filtering: a 36-character GUID stays within 8 to 64, while a
            // short placeholder serial is dropped; the 64-character cap also bounds the joined MAC
            // list.
            if (filtered.Length < 8 || filtered.Length > 64)
                return string.Empty;

            // A value with no digit at all, such as a vendor name, is treated as non-unique and
            // dropped.
            if (!filtered.Any(char.IsDigit))
                return string.Empty;

            if (NonUniqueKeywords.Any(keyword => filtered.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0))
                return string.Empty;

            return filtered;
        }

        /// <summary>
        /// Checks, in order, a root marker file, four environment variables, the cgroup file of
        /// process 1 and a second marker file; the first hit caches true, and no hit or any
        /// exception caches false.
        /// </summary>
        private static bool IsContainerized()
        {
            if (_isContainerized.HasValue)
                return _isContainerized.Value;

            try
            {
                // On Windows none of these Linux paths exist, so only the environment variable
                // checks can report a container there.
                if (File.Exists("/.dockerenv"))
                {
                    _isContainerized = true;
                    _logger?.LogDebug("Container detected: Docker (.dockerenv)");
                    return true;
                }

                // Any non-blank value counts, so setting one of these variables on a normal host
                // makes it take the container path and ignore hardware values.
                var containerEnvVars = new[] { "CONTAINER_ID", "container", "DOCKER_CONTAINER", "KUBERNETES_SERVICE_HOST" };
                foreach (var envVar in containerEnvVars)
                {
                    if (!string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable(envVar)))
                    {
                        _isContainerized = true;
                        _logger?.LogDebug("Container detected: Environment variable {EnvVar}", envVar);
                        return true;
                    }
                }

                // Matches substrings anywhere in the cgroup text, ignoring case, so any line
                // naming one of these runtimes is enough.
                if (File.Exists("/proc/1/cgroup"))
                {
                    var cgroupContent = File.ReadAllText("/proc/1/cgroup");
                    var indicators = new[] { "docker", "container", "podman", "lxc", "containerd", "crio", "kubepods" };
                    foreach (var indicator in indicators)
                    {
                        if (cgroupContent.IndexOf(indicator, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            _isContainerized = true;
                            _logger?.LogDebug("Container detected: cgroup contains {Indicator}", indicator);
                            return true;
                        }
                    }
                }

                if (File.Exists("/run/.containerenv"))
                {
                    _isContainerized = true;
                    _logger?.LogDebug("Container detected: Podman (.containerenv)");
                    return true;
                }
            }
            catch (Exception ex)
            {
                _logger?.LogWarning(ex, "Error detecting containerized environment");
            }

            _isContainerized = false;
            return false;
        }

        /// <summary>
        /// Windows checks the first disk enumeration entry in the registry and then the WMI
        /// manufacturer and model; Linux checks three DMI files, the product name and the
        /// hypervisor flag in /proc/cpuinfo. The first match caches true; otherwise false is
        /// cached, also after errors.
        /// </summary>
        private static bool IsVirtualMachine()
        {
            if (_isVirtualMachine.HasValue)
                return _isVirtualMachine.Value;

            try
            {
                var isWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

                if (isWindows)
                {
                    try
                    {
                        // Only the value named "0" is read, which is the first enumerated disk; a
                        // missing key or value becomes an empty string and matches nothing.
                        using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Disk\Enum", false))
                        {
                            var diskInfo = key?.GetValue("0")?.ToString() ?? string.Empty;
                            var vmIndicators = new[] { "VBOX", "VMWARE", "VIRTUAL", "QEMU", "XEN" };
                            foreach (var indicator in vmIndicators)
                            {
                                if (diskInfo.IndexOf(indicator, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    _isVirtualMachine = true;
                                    _logger?.LogDebug("VM detected: {Indicator} in disk enum", indicator);
                                    return true;
                                }
                            }
                        }
                    }
                    catch (UnauthorizedAccessException)
                    {
                        _logger?.LogDebug("Cannot access registry for VM detection (insufficient permissions)");
                    }

                    // Runs even when the registry check was denied, so WMI can still detect a VM
                    // without registry access.
                    try
                    {
                        var vmManufacturer = ExecuteWmiQuery("Win32_ComputerSystem", "Manufacturer");
                        var vmModel = ExecuteWmiQuery("Win32_ComputerSystem", "Model");
                        var knownVmVendors = new[]
                        {
                            "MICROSOFT CORPORATION", "VMWARE", "VIRTUALBOX", "XEN", "QEMU", "ORACLE"
                        };
                        var virtualModelIndicators = new[] { "VIRTUAL", "VMWARE", "VIRTUALBOX", "XEN", "QEMU" };

                        if (knownVmVendors.Any(vendor => vmManufacturer.IndexOf(vendor, StringComparison.OrdinalIgnoreCase) >= 0) ||
                            virtualModelIndicators.Any(indicator => vmModel.IndexOf(indicator, StringComparison.OrdinalIgnoreCase) >= 0))
                        {
                            _isVirtualMachine = true;
                            _logger?.LogDebug("VM detected: Manufacturer={Manufacturer}, Model={Model}", vmManufacturer, vmModel);
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger?.LogDebug(ex, "Error checking WMI for VM detection");
                    }
                }

                // Separate from the Windows branch, so a platform that is neither Windows nor
                // Linux falls straight through to the cached false.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    // Only the values are used, as labels in the log message; the keys are the
                    // files that are read.
                    var dmiFiles = new Dictionary<string, string>
                    {
                        { "/sys/class/dmi/id/sys_vendor", "vendor" },
                        { "/sys/class/dmi/id/product_name", "product" },
                        { "/sys/class/dmi/id/board_vendor", "board_vendor" }
                    };

                    foreach (var kvp in dmiFiles)
                    {
                        if (File.Exists(kvp.Key))
                        {
                            var content = File.ReadAllText(kvp.Key).ToUpperInvariant();
                            var vmIndicators = new[]
                            {
                                "QEMU", "KVM", "VMWARE", "VIRTUALBOX", "XEN",
                                "MICROSOFT CORPORATION", "ORACLE"
                            };

                            foreach (var indicator in vmIndicators)
                            {
                                if (content.Contains(indicator))
                                {
                                    _isVirtualMachine = true;
                                    _logger?.LogDebug("VM detected: {Indicator} in {DmiFile}", indicator, kvp.Value);
                                    return true;
                                }
                            }
                        }
                    }

                    // Catches product names that carry none of the vendor strings above but still
                    // describe a virtual machine.
                    if (File.Exists("/sys/class/dmi/id/product_name"))
                    {
                        var productName = File.ReadAllText("/sys/class/dmi/id/product_name").ToUpperInvariant();
                        if (productName.Contains("VIRTUAL MACHINE") || productName.Contains("HYPER-V"))
                        {
                            _isVirtualMachine = true;
                            _logger?.LogDebug("VM detected: Hyper-V");
                            return true;
                        }
                    }

                    // The hypervisor flag is a CPU feature flag set by the kernel when running
                    // under a hypervisor, so any hypervisor matches here even with unrecognised
                    // DMI strings.
                    if (File.Exists("/proc/cpuinfo"))
                    {
                        var cpuinfo = File.ReadAllText("/proc/cpuinfo");
                        if (cpuinfo.IndexOf("hypervisor", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            _isVirtualMachine = true;
                            _logger?.LogDebug("VM detected: hypervisor flag in /proc/cpuinfo");
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.LogWarning(ex, "Error detecting virtual machine");
            }

            _isVirtualMachine = false;
            return false;
        }

        /// <summary>
        /// Chooses the container identity: a cleaned override from the environment first, then the
        /// first readable or creatable ID file among three paths, and a fresh unsaved GUID if
        /// anything throws.
        /// </summary>
        private static string GetContainerSafeId()
        {
            try
            {
                // The variable name is the shared identity uppercased with a "_MACHINE_ID" suffix,
                // letting a deployment pin the ID for every container it starts.
                var hostOverrideKey = SharedIdentityName.ToUpperInvariant() + "_MACHINE_ID";
                var overrideValue = Environment.GetEnvironmentVariable(hostOverrideKey);
                var cleanedOverride = CleanValue(overrideValue ?? string.Empty);
                if (!string.IsNullOrWhiteSpace(cleanedOverride))
                    return cleanedOverride;

                // Paths under /var/lib or /data survive container restarts only when those
                // directories are mounted volumes; otherwise a new ID file is created in each new
                // container.
                var persistentCandidates = new List<string>
                {
                    "/var/lib/dalbevia/machine.id",
                    "/data/dalbevia/machine.id",
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), SharedIdentityName, "machine.id")
                };

                return ReadOrCreatePersistentId(persistentCandidates);
            }
            catch
            {
                // This GUID is not stored, so this path gives a different value on each fresh
                // process; the generated hardware ID itself is still written by
                // SavePersistentCache.
                return CleanValue(Guid.NewGuid().ToString());
            }
        }

        /// <summary>
        /// Used only as the low-weight fallback; returns empty on platforms other than Windows and
        /// Linux, so AddPart then skips it and no fallback part is added.
        /// </summary>
        private static string GetPersistentMachineId()
        {
            try
            {
                var fileName = "dalbevia.machine.id";

                // The machine-wide data folder is tried first so all users share one ID; the
                // per-user folder is only used when that folder cannot be read or written.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    var programData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    var candidates = new List<string>
                    {
                        Path.Combine(programData, fileName),
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName)
                    };
                    return ReadOrCreatePersistentId(candidates);
                }

                // The last candidate under /tmp is reached only when the first two fail, and can
                // be lost when /tmp is cleared.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    var candidates = new List<string>
                    {
                        "/var/lib/dalbevia/machine.id",
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), SharedIdentityName, "machine.id"),
                        "/tmp/dalbevia.machine.id"
                    };
                    return ReadOrCreatePersistentId(candidates);
                }
            }
            catch
            {
                // return empty below
            }

            return string.Empty;
        }

        /// <summary>
        /// Walks the paths in order: the first existing file is read and its cleaned contents
        /// returned, even when cleaning leaves them empty; otherwise a new GUID is written to the
        /// first writable path. Exceptions move on to the next candidate.
        /// </summary>
        private static string ReadOrCreatePersistentId(List<string> candidatePaths)
        {
            foreach (var path in candidatePaths.Where(path => !string.IsNullOrWhiteSpace(path)))
            {
                try
                {
                    // An existing file is never overwritten, so every application reading the same
                    // path gets the same stored ID.
                    if (File.Exists(path))
                        return CleanValue(File.ReadAllText(path));

                    // Creates missing parent folders so the first run on a machine can write the
                    // file.
                    var directory = Path.GetDirectoryName(path);
                    if (!string.IsNullOrWhiteSpace(directory))
                        Directory.CreateDirectory(directory);

                    // A GUID in its default form is 36 characters with hyphens, so it passes
                    // CleanValue's length and character limits.
                    var generated = Guid.NewGuid().ToString();
                    File.WriteAllText(path, generated);
                    var cleanedGenerated = CleanValue(generated);
                    if (!string.IsNullOrWhiteSpace(cleanedGenerated))
                        return cleanedGenerated;
                }
                catch
                {
                    // try next candidate
                }
            }

            // Reached only when no candidate could be read or written; this value lives only for
            // the current call.
            return CleanValue(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Returns the cleaned registry MachineGuid, or the cleaned WMI product UUID when the
        /// registry value is missing, unreadable or cleans to empty; empty when both fail.
        /// </summary>
        private static string GetWindowsMachineGuid()
        {
            // First try the registry (requires no special privileges in most cases)
            try
            {
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    var machineGuid = key?.GetValue("MachineGuid")?.ToString();
                    if (!string.IsNullOrWhiteSpace(machineGuid))
                    {
                        var cleanedGuid = CleanValue(machineGuid);
                        if (!string.IsNullOrWhiteSpace(cleanedGuid))
                            return cleanedGuid;
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                _logger?.LogDebug(ex, "Cannot access registry for MachineGuid (insufficient permissions), trying WMI fallback");
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error reading MachineGuid from registry, trying WMI fallback");
            }

            // Fallback: Try to get UUID from WMI (ComputerSystemProduct)
            try
            {
                // ExecuteWmiQuery already returns a cleaned value, so the second cleaning below
                // leaves it unchanged.
                var uuid = ExecuteWmiQuery("Win32_ComputerSystemProduct", "UUID");
                if (!string.IsNullOrWhiteSpace(uuid))
                {
                    var cleanedUuid = CleanValue(uuid);
                    if (!string.IsNullOrWhiteSpace(cleanedUuid))
                        return cleanedUuid;
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error reading MachineGuid from WMI");
            }

            return string.Empty;
        }

        /// <summary>
        /// Prefers /etc/machine-id over the D-Bus copy; if the first file exists its cleaned
        /// content is returned even when empty, without trying the second.
        /// </summary>
        private static string GetLinuxMachineId()
        {
            try
            {
                var etcMachineId = "/etc/machine-id";
                if (File.Exists(etcMachineId))
                    return CleanValue(File.ReadAllText(etcMachineId));

                var dbusMachineId = "/var/lib/dbus/machine-id";
                if (File.Exists(dbusMachineId))
                    return CleanValue(File.ReadAllText(dbusMachineId));
            }
            catch
            {
                // ignore
            }

            return string.Empty;
        }

        /// <summary>
        /// Reading this file usually needs root, so for other users the read throws, the exception
        /// is swallowed and the part is skipped.
        /// </summary>
        private static string GetLinuxDmiProductUuid()
        {
            try
            {
                var productUuidPath = "/sys/class/dmi/id/product_uuid";
                if (File.Exists(productUuidPath))
                    return CleanValue(File.ReadAllText(productUuidPath));
            }
            catch
            {
                // ignore
            }

            return string.Empty;
        }

        /// <summary>
        /// On Windows the WMI product UUID is used; on Linux the DMI UUID and then /etc/machine-id;
        /// every other platform gets an empty string.
        /// </summary>
        private static string GetMachineUuid()
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    var uuid = ExecuteWmiQuery("Win32_ComputerSystemProduct", "UUID");
                    if (!string.IsNullOrWhiteSpace(uuid))
                    {
                        var cleanedUuid = CleanValue(uuid);
                        if (!string.IsNullOrWhiteSpace(cleanedUuid))
                            return cleanedUuid;
                    }
                    return string.Empty;
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    if (File.Exists("/sys/class/dmi/id/product_uuid"))
                        return CleanValue(File.ReadAllText("/sys/class/dmi/id/product_uuid"));

                    if (File.Exists("/etc/machine-id"))
                        return CleanValue(File.ReadAllText("/etc/machine-id"));
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error getting machine UUID");
            }

            return string.Empty;
        }

        /// <summary>
        /// On Windows the BIOS serial is tried first, then three other WMI properties in turn, each
        /// already cleaned by ExecuteWmiQuery; on Linux the BIOS version file is read instead.
        /// </summary>
        private static string GetBiosSerial()
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    var serialQuery = ExecuteWmiQuery("Win32_BIOS", "SerialNumber");
                    if (!string.IsNullOrWhiteSpace(serialQuery))
                    {
                        var cleanedSerial = CleanValue(serialQuery);
                        if (!string.IsNullOrWhiteSpace(cleanedSerial))
                            return cleanedSerial;
                    }

                    // A serial rejected by CleanValue falls through to these alternatives, so the
                    // "BiosSerial" part may hold a product identifier, board product or product
                    // name.
                    var computerUuid = ExecuteWmiQuery("Win32_ComputerSystemProduct", "IdentifyingNumber");
                    if (!string.IsNullOrWhiteSpace(computerUuid))
                        return computerUuid;

                    var boardName = ExecuteWmiQuery("Win32_BaseBoard", "Product");
                    if (!string.IsNullOrWhiteSpace(boardName))
                        return boardName;

                    return ExecuteWmiQuery("Win32_ComputerSystemProduct", "Name");
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    var dmiBiosVersion = "/sys/class/dmi/id/bios_version";
                    if (File.Exists(dmiBiosVersion))
                        return CleanValue(File.ReadAllText(dmiBiosVersion));
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error getting BIOS serial");
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the cleaned baseboard serial from WMI on Windows or the DMI board serial on
        /// Linux; empty otherwise or on error.
        /// </summary>
        private static string GetBoardSerial()
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    var boardSerial = ExecuteWmiQuery("Win32_BaseBoard", "SerialNumber");
                    if (!string.IsNullOrWhiteSpace(boardSerial))
                    {
                        var cleanedBoard = CleanValue(boardSerial);
                        if (!string.IsNullOrWhiteSpace(cleanedBoard))
                            return cleanedBoard;
                    }
                    return string.Empty;
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    var dmiBoardSerial = "/sys/class/dmi/id/board_serial";
                    if (File.Exists(dmiBoardSerial))
                        return CleanValue(File.ReadAllText(dmiBoardSerial));
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error getting board serial");
            }

            return string.Empty;
        }

        /// <summary>
        /// Windows uses the WMI processor ID; Linux uses the "Serial" line of /proc/cpuinfo, which
        /// many processors do not provide, giving an empty value and no part.
        /// </summary>
        private static string GetCpuId()
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    var cpuId = ExecuteWmiQuery("Win32_Processor", "ProcessorId");
                    if (!string.IsNullOrWhiteSpace(cpuId))
                    {
                        var cleanedCpu = CleanValue(cpuId);
                        if (!string.IsNullOrWhiteSpace(cleanedCpu))
                            return cleanedCpu;
                    }
                    return string.Empty;
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    // Throws if /proc/cpuinfo is missing; the exception is caught below and an
                    // empty string is returned.
                    var cpuInfo = File.ReadAllText("/proc/cpuinfo");
                    var serial = cpuInfo
                        .Split('\n')
                        .FirstOrDefault(line => line.StartsWith("Serial", StringComparison.OrdinalIgnoreCase));

                    if (serial == null)
                        return string.Empty;

                    // Takes the text after the last colon, so "Serial : 0000abcd1234" gives
                    // "0000abcd1234".
                    var value = serial.Split(':').Last().Trim();
                    return CleanValue(value);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error getting CPU ID");
            }

            return string.Empty;
        }

        /// <summary>
        /// Windows prefers the first fixed disk with a usable serial and falls back to any drive;
        /// Linux returns the first block device serial file that exists, even if it cleans to
        /// empty.
        /// </summary>
        private static string GetDiskSerial()
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    // The WHERE filter keeps removable and other drive types out of the first
                    // attempt, so internal disks are preferred.
                    var diskSerial = ExecuteWmiQuery("Win32_DiskDrive", "SerialNumber", "MediaType='Fixed hard disk media'");
                    if (!string.IsNullOrWhiteSpace(diskSerial))
                    {
                        var cleanedDisk = CleanValue(diskSerial);
                        if (!string.IsNullOrWhiteSpace(cleanedDisk))
                            return cleanedDisk;
                    }
                    return ExecuteWmiQuery("Win32_DiskDrive", "SerialNumber");
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    // Checked in this order; the first file that exists decides the value, and
                    // later devices are not consulted.
                    var commonBlockDevices = new[]
                    {
                        "/sys/block/sda/device/serial",
                        "/sys/block/vda/device/serial",
                        "/sys/block/xvda/device/serial",
                        "/sys/block/nvme0n1/device/serial"
                    };

                    foreach (var device in commonBlockDevices)
                    {
                        if (File.Exists(device))
                            return CleanValue(File.ReadAllText(device));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error getting disk serial");
            }

            return string.Empty;
        }

        /// <summary>
        /// Collects the MACs of active, non-loopback, non-tunnel and non-virtual interfaces, keeps
        /// distinct 12+ character alphanumeric ones, and joins them with hyphens in enumeration
        /// order.
        /// </summary>
        private static string GetMacAddresses()
        {
            try
            {
                var macAddresses = NetworkInterface
                    .GetAllNetworkInterfaces()
                    .Where(networkInterface => networkInterface.OperationalStatus == OperationalStatus.Up)
                    .Where(networkInterface => networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Where(networkInterface => networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                    .Where(networkInterface => !IsVirtualNetworkInterface(networkInterface))
                    .Select(networkInterface => networkInterface.GetPhysicalAddress().ToString())
                    .Where(address => !string.IsNullOrWhiteSpace(address))
                    .Select(address => address.Trim().ToUpperInvariant())
                    .Where(address => address.Length >= 12 && address.All(char.IsLetterOrDigit))
                    .Distinct()
                    .ToList();

                if (macAddresses.Count == 0)
                    return string.Empty;

                // Example: two MACs give 12 + 1 + 12 = 25 characters; five give exactly 64; a
                // sixth would be cut by the 64-character limit so the value still passes
                // CleanValue.
                var joined = string.Join("-", macAddresses);
                return joined.Length > 64 ? joined.Substring(0, 64) : joined;
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error getting MAC addresses");
            }

            return string.Empty;
        }

        /// <summary>
        /// Ranks the same filtered interfaces by speed, highest first, with Ethernet winning ties,
        /// and returns only the top one's MAC.
        /// </summary>
        private static string GetPrimaryMacAddress()
        {
            try
            {
                var interfaces = NetworkInterface
                    .GetAllNetworkInterfaces()
                    .Where(networkInterface => networkInterface.OperationalStatus == OperationalStatus.Up)
                    .Where(networkInterface => networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Where(networkInterface => networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                    .Where(networkInterface => !IsVirtualNetworkInterface(networkInterface))
                    .OrderByDescending(ni => ni.Speed)
                    .ThenBy(ni => ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet ? 0 : 1)
                    .FirstOrDefault();

                if (interfaces != null)
                {
                    var mac = interfaces.GetPhysicalAddress().ToString();
                    // Only the top-ranked interface is checked; if its address is too short or not
                    // alphanumeric, the result is empty rather than trying the next interface.
                    if (!string.IsNullOrWhiteSpace(mac) && mac.Length >= 12 && mac.All(char.IsLetterOrDigit))
                        return mac.Trim().ToUpperInvariant();
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error getting primary MAC address");
            }

            return string.Empty;
        }

        /// <summary>
        /// Excludes interfaces whose name or description contains any listed marker; a null
        /// interface counts as virtual so it is filtered out.
        /// </summary>
        private static bool IsVirtualNetworkInterface(NetworkInterface networkInterface)
        {
            if (networkInterface == null)
                return true;

            var description = networkInterface.Description.ToUpperInvariant();
            var name = networkInterface.Name.ToUpperInvariant();

            // Matching is by substring, so short markers such as "TAP" or "TUN" also exclude any
            // adapter whose name merely contains those letters.
            string[] virtualIndicators =
            {
                "VIRTUAL", "VMWARE", "VIRTUALBOX", "HYPER-V", "VBOX", "TAP", "TUN",
                "MICROSOFT KM-TEST", "MICROSOFT TESTING", "LOOPBACK", "PSEUDO"
            };

            return virtualIndicators.Any(indicator =>
                description.Contains(indicator) || name.Contains(indicator));
        }

        /// <summary>
        /// Returns the first result whose property value is non-blank and survives CleanValue;
        /// returns empty on non-Windows platforms, on no match and on any query error.
        /// </summary>
        private static string ExecuteWmiQuery(string className, string propertyName, string whereClause = null)
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return string.Empty;

            try
            {
                // The class, property and filter are placed into the query text as given; callers
                // here only pass fixed strings.
                var query = whereClause != null
                    ? $"SELECT {propertyName} FROM {className} WHERE {whereClause}"
                    : $"SELECT {propertyName} FROM {className}";

                using (var searcher = new ManagementObjectSearcher(query))
                using (var results = searcher.Get())
                {
                    // Multi-instance classes such as disks or processors can return several rows;
                    // the first row with a usable value decides the result.
                    foreach (ManagementObject managementObject in results)
                    {
                        var value = managementObject[propertyName]?.ToString();
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            var cleanedValue = CleanValue(value);
                            if (!string.IsNullOrWhiteSpace(cleanedValue))
                                return cleanedValue;
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                _logger?.LogDebug(ex, "WMI query failed due to insufficient permissions: {ClassName}.{PropertyName}", className, propertyName);
            }
            catch (ManagementException ex)
            {
                _logger?.LogDebug(ex, "WMI query failed: {ClassName}.{PropertyName}", className, propertyName);
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Error executing WMI query: {ClassName}.{PropertyName}", className, propertyName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the payload and writes each of the 32 bytes as two uppercase
        /// hex digits, giving 64 characters.
        /// </summary>
        private static string ComputeSha256(string input)
        {
            using (var sha256 = SHA256.Create())
            {
                var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    sb.Append(b.ToString("X2"));

                return sb.ToString();
            }
        }

        /// <summary>
        /// Writes the ID to the shared cache path so all applications on the machine pick it up;
        /// failures such as a denied folder are only logged.
        /// </summary>
        private static void SavePersistentCache(string hardwareId)
        {
            try
            {
                // On Linux this resolves under /var/lib, which ordinary users usually cannot
                // create, so the write may fail there and each new process then recomputes.
                var cacheFilePath = ResolveCachePath(SharedIdentityName);
                var directoryPath = Path.GetDirectoryName(cacheFilePath);
                if (!string.IsNullOrWhiteSpace(directoryPath) && !Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                File.WriteAllText(cacheFilePath, hardwareId);
                _logger?.LogDebug("Hardware ID saved to persistent cache: {CachePath}", cacheFilePath);
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Failed to save Hardware ID to persistent cache");
            }
        }

        /// <summary>
        /// Returns the first cache file whose trimmed content passes ValidateHardwareId, copying it
        /// to the shared path when it came from a legacy path; null when none qualifies or on
        /// error.
        /// </summary>
        private static string LoadPersistentCache(string normalizedAppName)
        {
            try
            {
                var candidatePaths = GetLegacyAndSharedCachePaths(normalizedAppName);

                foreach (var cacheFilePath in candidatePaths)
                {
                    if (!File.Exists(cacheFilePath))
                        continue;

                    var content = File.ReadAllText(cacheFilePath).Trim();
                    if (string.IsNullOrWhiteSpace(content))
                        continue;

                    // Files with other content are skipped rather than deleted, so a later valid
                    // path can still supply the ID.
                    if (!ValidateHardwareId(content))
                        continue;

                    // Comparison ignores case, so a legacy path that resolves to the same file as
                    // the shared path is not rewritten.
                    var sharedCachePath = ResolveCachePath(SharedIdentityName);
                    if (!string.Equals(cacheFilePath, sharedCachePath, StringComparison.OrdinalIgnoreCase))
                    {
                        SavePersistentCache(content);
                    }

                    return content;
                }
            }
            catch (Exception ex)
            {
                _logger?.LogDebug(ex, "Failed to load Hardware ID from persistent cache");
            }

            return null;
        }

        /// <summary>
        /// Yields the shared cache path first, then paths for the application name and two fixed
        /// legacy names, then two older nested paths; the lazy sequence stops at the first valid
        /// hit in LoadPersistentCache.
        /// </summary>
        private static IEnumerable<string> GetLegacyAndSharedCachePaths(string normalizedAppName)
        {
            // Names are lowercased and de-duplicated, so an application name equal to the shared
            // or a legacy name adds no extra path.
            var identityNames = new[]
            {
                SharedIdentityName,
                normalizedAppName,
                "qtrack",
                "time"
            }
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .Select(name => name.Trim().ToLowerInvariant())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();

            foreach (var identityName in identityNames)
            {
                yield return ResolveCachePath(identityName);
            }

            var commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            if (!string.IsNullOrWhiteSpace(commonAppData))
            {
                // Keep reading the earliest deployment path as a migration fallback.
                yield return Path.Combine(commonAppData, SharedIdentityName, "time", "hardwareid.cache");
                // The app name is already trimmed and non-blank from NormalizeAppName, so this
                // path always has a folder segment.
                yield return Path.Combine(commonAppData, SharedIdentityName, normalizedAppName.ToLowerInvariant(), "hardwareid.cache");
            }
        }

        /// <summary>
        /// Maps a name to a per-name cache location: a flat file in the machine-wide data folder on
        /// Windows, a file inside a per-name folder under /var/lib on Linux, and the per-user data
        /// folder elsewhere.
        /// </summary>
        private static string ResolveCachePath(string identityName)
        {
            var normalized = identityName.Trim().ToLowerInvariant();
            var fileName = normalized + ".hardwareid.cache";

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                var programData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                return Path.Combine(programData, fileName);
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                return "/var/lib/" + normalized + "/hardwareid.cache";
            }

            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);
        }

        /// <summary>
        /// Checks only the shape: 29 characters, six hyphen-separated groups of four letters or
        /// digits; it accepts letters outside hex and does not check the value against this
        /// machine.
        /// </summary>
        public static bool ValidateHardwareId(string hardwareId)
        {
            if (string.IsNullOrWhiteSpace(hardwareId))
                return false;

            // Format: XXXX-XXXX-XXXX-XXXX-XXXX-XXXX.
            if (hardwareId.Length != 29)
                return false;

            // Length 29 with six groups of four leaves exactly five hyphens, so the group checks
            // also reject misplaced or doubled hyphens.
            var parts = hardwareId.Split('-');
            if (parts.Length != 6)
                return false;

            foreach (var part in parts)
            {
                if (part.Length != 4)
                    return false;

                if (!part.All(c => char.IsLetterOrDigit(c)))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// One weighted fingerprint input; Value is stored already cleaned by AddPart, and Weight
        /// counts toward the fallback threshold in GetHardwareId.
        /// </summary>
        private sealed class FingerprintPart
        {
            public string Name { get; set; } = string.Empty;
            public string Value { get; set; } = string.Empty;
            public int Weight { get; set; }
        }
    }
}
