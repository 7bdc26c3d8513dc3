/*
 * Turns a one-byte module identifier into a readable name. GetDescription is the only entry point:
 * it checks the value against the range the Descriptions table covers and, inside that range,
 * subtracts 128 to index the table; outside it, a fixed label is returned.
 * MessageTiming.GetModuleName calls it with the byte at offset 5 of a message when the protocol is
 * set to J1708, and uses the returned string as the key for that module's timing.
 */
namespace Dorvodor.IQ.BusDiagnostics
{
    /// <summary>
    /// Holds no state besides the description table, which GetDescription only reads, so no setup
    /// call is needed before use.
    /// </summary>
    public static class MIDs
    {
        #region Private fields

        /// <summary>
        /// Entries are in identifier order starting at 128: element n describes identifier 128 + n,
        /// so element 0 is "Engine #1" for 128 and element 2 is "Transmission" for 130. Inserting
        /// or removing an entry shifts every later name by one.
        /// </summary>
        private static string[] Descriptions = 
        { 
            // 128 - 250
            "Engine #1",  "Turbocharger",  "Transmission",  "Power Takeoff",  "Axle, Power Unit",  
            "Axle, Trailer #1",   "Axle, Trailer #2",   "Axle, Trailer #3",   "Brakes, Power Unit",  
            "Brakes, Trailer #1",   "Brakes, Trailer #2",   "Brakes, Trailer #3",   "Instrument Cluster",  
            "Trip Recorder",   "Vehicle Management System",  "Fuel System",   "Cruise Control",  
            "Road Speed Indicator",   "Cab Climate Control",  "Cargo Refrigeration/Heating, Trailer #1",  
            "Cargo Refrigeration/Heating, Trailer #2",    "Cargo Refrigeration/Heating, Trailer #3",   
            "Suspension, Power Unit",   "Suspension, Trailer #1",   "Suspension, Trailer #2",   
            "Suspension, Trailer #3",   "Diagnostic Systems, Power Unit",   "Diagnostic Systems, Trailer #1", 
            "Diagnostic Systems, Trailer #2",    "Diagnostic Systems, Trailer #3",   
            "Electrical Charging System",   "Proximity Detector, Front",    "Proximity Detector, Rear",   
            "Aerodynamic Control Unit", "Vehicle Navigation Unit",    "Vehicle Security",   
            "Multiplex",    "Communication Unit—Ground",    "Tires, Power Unit",   "Tires, Trailer #1",  
            "Tires, Trailer #2",    "Tires, Trailer #3",    "Electrical",   "Driver Information Center",   
            "Off-board Diagnostics #1", "Engine Retarder",    "Cranking/Starting System",   "Engine #2",  
            "Transmission, Additional", "Particulate Trap System",  "Vehicle Sensors to Data Converter", 
            "Data Logging Computer",    "Off-board Diagnostics #2", "Communication Unit—Satellite", 
            "Off-board Programming Station",    "Engine #3",    "Engine #4",    "Engine #5",    
            "Engine #6",    "Vehicle Control Head Unit/Vehicle Management System #2",      
            "Vehicle Logic Control Unit/Vehicle Management System #3",    "Vehicle Head Signs", 
            "Refrigerant Management Protection and Diagnostics",    "Vehicle Location Unit—Differential Correction", 
            "Front Door Status Unit",   "Middle Door Status Unit",  "Rear Door Status Unit",  
            "Annunciator Unit", "Fare Collection Unit", "Passenger Counter Unit #1",    
            "Schedule Adherence Unit",  "Route Adherence Unit", "Environment Monitor Unit/Auxiliary Cab Climate Control", "Vehicle Status Points Monitor Unit", 
            "High Speed Communications Unit",   "Mobile Data Terminal Unit",    
            "Vehicle Proximity, Right Side",    "Vehicle Proximity, Left Side", 
            "Base Unit (Radio Gateway to Fixed End)",   "Bridge from SAE J1708 Drivetrain Link",  
            "Maintenance Printer",  "Vehicle Turntable",    "Bus Chassis Identification Unit",    
            "Smart Card Terminal",  "Mobile Data Terminal", "Vehicle Control Head Touch Screen",   
            "Silent Alarm Unit",    "Surveillance Microphone",  "Lighting Control Administrator Unit", 
            "Tractor/Trailer Bridge, Tractor Mounted",  
            "Tractor/Trailer Bridge, Trailer Mounted",  "Collision Avoidance Systems", 
            "Tachograph",   "Driver Information Center #2", "Driveline Retarder", 
            "Transmission Shift Console—Primary", "Parking Heater",   
            "Weighing System, Axle Group #1/Vehicle", 
			"Weighing System, Axle Group #2", "Weighing System, Axle Group #3", 
			"Weighing System, Axle Group #4", "Weighing System, Axle Group #5", 
			"Weighing System, Axle Group #6",   "Communication Unit—Cellular",  "Safety Restraint System", 
			"Intersection Preemption Emitter",  "Instrument Cluster #2",    "Engine Oil Control System", 
			"Entry Assist Control #1",  "Entry Assist Control #2",  "Idle Adjust System", 
			"Passenger Counter Unit #2",    "Passenger Counter Unit #3",    "Fuel Tank Monitor",  
			"Axles, Trailer #4",    "Axles, Trailer #5",    "Diagnostic Systems, Trailer #4", 
			"Diagnostic Systems, Trailer #5",   "Brakes, Trailer #4",   "Brakes, Trailer #5",   
			"Forward Road Image Processor",    "Body Controller",  "Steering Column Unit"
        };
        #endregion

        #region Method(s)

        /// <summary>
        /// Takes a ushort although MessageTiming passes a byte; the bounds check alone decides the
        /// result. 0x80 is 128 and 0xfa is 250, so 128 through 250 index the table and everything
        /// else, including 0 to 127 and 251 to 255, falls through to the reserved label. Example:
        /// 129 gives index 1, "Turbocharger".
        /// </summary>
        public static string GetDescription(ushort usMID)
        {
            // Get the description
            if ((usMID < 0x80) || (usMID > 0xfa))
            {
                // Out-of-range identifiers never throw; they share one label, so MessageTiming
                // groups all of their messages under the single key "Reserved".
                return "Reserved";
            }
            else
            {
                // Valid MID, but must adjust index
                return Descriptions[usMID - 128];
            }
        }

        #endregion

    }
}
