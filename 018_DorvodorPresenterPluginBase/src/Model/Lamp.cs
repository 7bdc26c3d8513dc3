using System.Collections.Generic;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Info about state of single lamp: off or on.
    /// </summary>
    public class Lamp
    {
        #region [Public fields]

        //Number of Lamp
        public int index;

        /// <summary>
        /// Vds ID of reading status of lamps from ECU vds_FaultLightAll#L#
        /// </summary>
        public uint vdsid_ECU;

        /// <summary>
        /// Vds ID of last lamp status, saved in LKS vds_ProgrammedFaultLightAll#L#_##
        /// </summary>
        public uint vdsid_Status;

		/// <summary>
		/// Enumeration for this lamp.
		/// </summary>
		public List<EnumItem> lampEnum;

        #endregion

        /// <summary>
        /// Both vds IDs start at zero and the enum list starts empty, so a lamp is usable before
        /// its IDs are resolved.
        /// </summary>
        public Lamp(int receivedIndex)
        {
            index = receivedIndex;
            vdsid_ECU = 0;
            vdsid_Status = 0;
            lampEnum = new List<EnumItem>();
        }

        public override string ToString()
        {
            // The ECU ID is printed as "vdsid" and the stored-status ID as "status"; each enum
            // item is then appended as id/value pairs.
            string result = string.Format("Lamp:{0}, vdsid={1}; status={2}, enums:", this.index, vdsid_ECU, vdsid_Status);
            foreach (var item in this.lampEnum)
            {
                result += string.Format("id={0}, value={1};", item.Id, item.Value);
            }

            return result;
        }
    }
}
