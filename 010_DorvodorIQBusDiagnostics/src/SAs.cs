/*
 * Maps a one-byte source address to a readable name using three separate tables, because the named
 * addresses come in three runs: 0 to 70, 168 to 207 and 232 to 255. GetDescription picks the table
 * whose run holds the address and subtracts the run's first value to index it; addresses in the
 * gaps share one label. MessageTiming.GetModuleName calls it with the byte at offset 9 when the
 * protocol is one of the J1939 channels, and the result becomes that module's timing key.
 */
namespace Dorvodor.IQ.BusDiagnostics
{
    /// <summary>
    /// Holds only the three lookup tables, which GetDescription reads and nothing here writes, so
    /// it needs no setup before use.
    /// </summary>
    public static class SAs
    {
        #region Private fields

        /// <summary>
        /// Indexed directly by the address with no offset, so element 0 is "Engine #1" and element
        /// 3 is "Transmission #1".
        /// </summary>
        private static string[] Descriptions_0_70 = 
        {  
            // 0-70
			"Engine #1",  "Engine #2",  "Turbocharger",  "Transmission #1",  "Transmission #2",  
			"Shift Console - Primary",  "Shift Console - Secondary",  "Power TakeOff - (Main or Rear)", 
			"Axle – Steering", "Axle - Drive #1",  "Axle - Drive #2",  "Brakes - System Controller", 
			"Brakes - Steer Axle",  "Brakes - Drive axle #1", "Brakes - Drive Axle #2",  "Retarder - Engine", 
			"Retarder - Driveline", "Cruise Control", "Fuel System",  "Steering Controller",  
			"Suspension - Steer Axle",  "Suspension - Drive Axle #1",   "Suspension - Drive Axle #2", 
			"Instrument Cluster", "Trip Recorder",  "Passenger-Operator Climate Control", 
			"Electrical Charging System", "Aerodynamic Control",   "Vehicle Navigation",  "Vehicle Security", 
			"Electrical System",  "Starter System", "Tractor-Trailer Bridge #1",  "Body Controller", 
			"Auxiliary Valve Control",  "Hitch Control",  "Power TakeOff (Front or Secondary)", 
			"Off Vehicle Gateway", "Virtual Terminal (in cab)",  "Management Computer #1",   "Cab Display", 
			"Retarder, Exhaust, Engine #1", "Headway Controller", "On-Board Diagnostic Unit", 
			"Retarder, Exhaust, Engine #2", "Endurance Braking System", "Hydraulic Pump Controller", 
			"Suspension - System Controller #1",  "Pneumatic - System Controller", "Cab Controller - Primary", 
			"Cab Controller - Secondary", "Tire Pressure Controller", "Ignition Control Module #1",  
			"Ignition Control Module #2", "Seat Controls",  "Lighting - Operator Controls", 
			"Rear Axle Steering Controller #1", "Water Pump Controller",  "Passenger-Operator Climate Control #2", 
			"Transmission Display - Primary", "Transmission Display - Secondary", "Exhaust Emission Controller", 
			"Vehicle Dynamic Stability Controller", "Oil Sensor", "Suspension - System Controller #2", 
			"Information System Controller #1", "Ramp Control", "Clutch/Converter Controller",  "Auxiliary Heater #1", 
			"Auxiliary Heater #2",  "Electronic Engine Valve Controller",
        };

        /// <summary>
        /// Element n describes address 168 + n: 168 gives "SAE Use" and 207 gives element 39,
        /// "Other Trailer #2 Device".
        /// </summary>
        private static string[] Descriptions_168_207 = 
        {  
            // 168-207
			"SAE Use",  "Configurable ECUs",  "Trailer #5 Bridge",  "Trailer #5 Lighting-electrical",  "Trailer #5 Brakes (ABS-EBS)", 
			"Trailer #5 Reefer",  "Other Trailer #5 Device",  "Other Trailer #5 Device",  "Trailer #5 Chassis-Suspension", 
			"Other Trailer #5 Devices", "Trailer #4 Bridge",  "Trailer #4 Lighting-electrical", "Trailer #4 Brakes (ABS-EBS)", 
			"Trailer #4 Reefer",  "Other Trailer #4 Device",  "Other Trailer #4 Device",  "Trailer #4 Chassis-Suspension", 
			"Other Trailer #4 Devices", "Trailer #3 Bridge",  "Trailer #3 Lighting-electrical",  "Trailer #3 Brakes (ABS-EBS)", 
			"Trailer #3 Reefer",  "Other Trailer #3 Device",  "Other Trailer #3 Device",  "Trailer #3 Chassis-Suspension", 
			"Other Trailer #3 Devices", "Trailer #2 Bridge",  "Trailer #2 Lighting-electrical",  "Trailer #2 Brakes (ABS-EBS)", 
			"Trailer #2 Reefer",  "Other Trailer #2 Device",  "Other Trailer #2 Device",  "Trailer #1 Bridge",  "Trailer #1 Lighting-electrical",  
			"Trailer #1 Brakes (ABS-EBS)",  "Trailer #1 Reefer",  "Trailer #1 Cargo",  "Trailer #1 Chassis-Suspension", 
			"Other Trailer #1 Device",  "Other Trailer #2 Device"

        };

        /// <summary>
        /// Element n describes address 232 + n; the trailing comment on each row gives its address
        /// span, ending with 255 at element 23, "Global Address".
        /// </summary>
        private static string[] Descriptions_232_255 =
        {
            "Forward Road Image Processor", "Door Controller # 3", "Door Controller #4",   "Tractor/Trailer Bridge #2",    "Door Controller #1",   // 232-236
            "Door Controller #2",   "Tachograph",   "Electric Propulsion Control Unit #1",      "Electric Propulsion Control Unit #2",  "Electric Propulsion Control Unit #3",  // 237-241  
            "Electric Propulsion Control Unit #4",  "Battery Pack Monitor #1",  "Battery Pack Monitor #2",  "Battery Pack Monitor #3",  "Battery Pack Monitor #4",  // 242-246  
            "Auxiliary Power Unit (APU)",  "Reserved for future use", "Off Board Diagnostic-Service Tool #1",  "Off Board Diagnostic-Service Tool #2",    "On-Board Data Logger",     // 247-251
            "Reserved for Experimental Use",    "Reserved for OEM", "Null Address", "Global Address"    // 252-255
        };
        #endregion

        #region Method(s)

        /// <summary>
        /// Runs are tested from low to high and each test is inclusive at both ends, so boundaries
        /// such as 70, 168, 207, 232 and 255 land in a table. Anything left, such as 71 to 167 or
        /// 208 to 231, reaches the final branch: "Reserved" below 256 and an empty string at 256 or
        /// above, which a byte argument from MessageTiming can never reach.
        /// </summary>
        public static string GetDescription(ushort usSA)
        {
            // Redirect to the proper SA table
            if(usSA <= 70)
            {
                // No lower bound check is needed here because a ushort cannot be negative.
                return Descriptions_0_70[usSA];
            }
            else if((usSA >= 168) && (usSA <=  207))
            {
                // Example: address 200 gives index 32, "Trailer #1 Bridge".
                return Descriptions_168_207[usSA - 168];
            }
            else if((usSA >= 232) && (usSA <=  255))
            {
                // Example: address 238 gives index 6, "Tachograph".
                return Descriptions_232_255[usSA - 232];
            }
            else
            {
                // Return reserved if below 256 otherwise blank
                return (usSA < 256) ? "Reserved" : string.Empty;
            }
        }

        #endregion

    }
}
