/*
 * Owner record read from JSON: an admin synch id and type, an element type id and name, and a
 * display name with first and last names.
 */
using Newtonsoft.Json;

namespace MIMELOR.Authorization
{
    public class M1ReadOwnerInfoResponseData
    {
        [JsonProperty("admin_synch_id")]
        public string AdminSynchId { get; set; }

        /// <summary>
        /// The JSON key admin_synch_type_id binds to a property named AdminSynchIdType, with the
        /// words in a different order.
        /// </summary>
        [JsonProperty("admin_synch_type_id")]
        public string AdminSynchIdType { get; set; }

        [JsonProperty("element_type_id")]
        public string ElementTypeId { get; set; }

        [JsonProperty("element_type")]
        public string ElementType { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }
    }
}
