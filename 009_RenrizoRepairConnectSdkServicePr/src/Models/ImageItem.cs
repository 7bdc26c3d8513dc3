/*
 * Holds an image's id, type and caption; the constructor gives each a non-null starting value.
 */
namespace Renrizo.RepairConnect.Sdk.ServiceProxy.Models
{
    public class ImageItem
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Caption { get; set; }

        public ImageItem()
        {
            Id = string.Empty;
            // Unlike the other two, Type starts from the ImageHelper default rather than empty.
            Type = Helpers.ImageHelper.DefaultImageType;
            Caption = string.Empty;
        }
    }
}
