using System.Management;

namespace TRANSPORTMANAGEMENTSOFTWARE.CLASS
{
    // The machine's processor id and first disk's serial number, read through WMI.
    public static class HardwareInfo
    {
        static string First(string query, string property)
        {
            using (var searcher = new ManagementObjectSearcher(query))
                foreach (ManagementObject mo in searcher.Get())
                    return mo[property]?.ToString()?.Trim() ?? "";
            return "";
        }

        public static string GetProcessorId() => First("SELECT ProcessorId FROM Win32_Processor", "ProcessorId");

        public static string GetHDDSerialNo() => First("SELECT SerialNumber FROM Win32_PhysicalMedia", "SerialNumber");
    }
}
