/*
 * Holds a module's identification as one fixed 600-byte buffer. Each property reads or writes its
 * own slice of that buffer instead of a separate field. Numbers pass through BitConverter at fixed
 * offsets, and strings are stored as UTF-8 in fixed-width fields padded with zeros. Data exposes
 * the buffer itself, so it can be handed whole to code that expects this layout. No two slices
 * overlap, so properties can be set in any order.
 */
using System;
using System.Text;

namespace Dorvodor.IQ.Xvds
{
    public class ModuleInformation
    {
        /// <summary>
        /// ProductId, the last field, starts at 596 and ends exactly at 600. A new field needs this
        /// size to grow, and every existing offset must stay where it is.
        /// </summary>
        const int Size = 600;

        /// <summary>
        /// Layout by offset: 0 BusSpeed (4 bytes); 4 Protocol, 6 EcuAddress, 8 Channel and 10
        /// CanHeaderType (2 bytes each); 12 ModuleId (4); 16 ScanMode and 18 Rp1210DeviceId (2
        /// each); 20 discovery string (48); 68 make (16); 84 model (256); 340 serial number (256);
        /// 596 ProductId (4).
        /// </summary>
        byte[] data;

        public ModuleInformation()
        {
            data = new byte[Size];
        }

        public byte[] Data
        {
            // Returns the array itself, not a copy, so writing into it changes what every property
            // returns.
            get { return data; }
        }

        public uint BusSpeed
        {
          // BitConverter uses the host's byte order, so the numeric fields in the buffer follow
          // the machine's endianness.
          get { return BitConverter.ToUInt32(data, 0); }
          set {
                // GetBytes of a uint gives 4 bytes, exactly the width kept at offset 0. The short
                // and int setters below do the same with 2 and 4 bytes.
                byte[] val = BitConverter.GetBytes(value);
                val.CopyTo(data, 0);           
          }
        }
        /// <summary>
        /// Gets or sets the protocol.
        /// </summary>
        /// <value>The protocol.  Protocol is returned as raw instead of converting to the Protocol enum, so that protocol transitions can be datalogged.</value>
        public short Protocol
        {
            get { return BitConverter.ToInt16(data, 4); }
            set
            {
                byte[] val = BitConverter.GetBytes(value);
                val.CopyTo(data, 4);
            }
        }

        public short EcuAddress
        {
            get { return BitConverter.ToInt16(data, 6); }
            set
            {
                byte[] val = BitConverter.GetBytes(value);
                val.CopyTo(data, 6);
            }
        }

        public short Channel
        {
            get { return BitConverter.ToInt16(data, 8); }
            set
            {
                byte[] val = BitConverter.GetBytes(value);
                val.CopyTo(data, 8);
            }
        }

        public short CanHeaderType
        {
            get { return BitConverter.ToInt16(data, 10);}
            set
            {
                byte[] val = BitConverter.GetBytes(value);
                val.CopyTo(data, 10);
            }
        }

        public int ModuleId
        {
            get { return BitConverter.ToInt32(data, 12); }
            set
            {
                byte[] val = BitConverter.GetBytes(value);
                val.CopyTo(data, 12);
            }
        }

        public short ScanMode
        {
            get { return BitConverter.ToInt16(data, 16); }
            set
            {
                byte[] val = BitConverter.GetBytes(value);
                val.CopyTo(data, 16);
            }
        }
        
        public short Rp1210DeviceId
        {
            get { return BitConverter.ToInt16(data, 18);}
            set
            {
                byte[] val = BitConverter.GetBytes(value);
                val.CopyTo(data, 18);
            }
        }

        public string Rp1210DiscoveryString
        {
            get
            {
                // Decodes all 48 bytes, then strips the trailing NUL padding. For example, a
                // stored "ABC" decodes as "ABC" followed by 45 NULs, and TrimEnd returns "ABC".
                string discoveryString = Encoding.UTF8.GetString(data, 20, 48);
                return discoveryString.TrimEnd(new char[] { '\0' });
            }
            set
            {
                // Starts as 48 zero bytes. A null or short value therefore leaves the rest of the
                // field zeroed, and no tail of older text survives.
                byte [] val = new byte[48];
                if( value != null)
                {
                    // Caps the value at 48 characters before encoding. The byte copy below is also
                    // capped at 48, because characters outside ASCII take more than one UTF-8
                    // byte.
                    int len = Math.Min( value.Length, 48);
                    byte[] text = Encoding.UTF8.GetBytes(value.ToCharArray(), 0, len);
                    Array.Copy(text, val, Math.Min(text.Length, val.Length));
                }
                val.CopyTo(data, 20);
            }
        }

        /// <summary>
        /// Same scheme as Rp1210DiscoveryString over a 16-byte field at offset 68. A null write
        /// blanks the field, which then reads back as an empty string.
        /// </summary>
        public string ReceivedMake
        {
            get
            {
                string make = Encoding.UTF8.GetString(data, 68, 16);
                return make.TrimEnd(new char[] { '\0' });
            }
            set
            {
                byte[] val = new byte[16];
                if (value != null)
                {
                    int len = Math.Min(value.Length, 16);
                    byte[] text = Encoding.UTF8.GetBytes(value.ToCharArray(), 0, len);
                    Array.Copy(text, val, Math.Min(text.Length, val.Length));
                }
                val.CopyTo(data, 68);
            }
        }

        /// <summary>
        /// A 256-byte field at offset 84 that ends where ReceivedSerialNumber begins, at 340.
        /// </summary>
        public string ReceivedModel
        {
            get
            {
                string model = Encoding.UTF8.GetString(data, 84, 256);
                return model.TrimEnd(new char[] { '\0' });
            }
            set
            {
                byte[] val = new byte[256];
                if (value != null)
                {
                    int len = Math.Min(value.Length, 256);
                    byte[] text = Encoding.UTF8.GetBytes(value.ToCharArray(), 0, len);
                    Array.Copy(text, val, Math.Min(text.Length, val.Length));
                }
                val.CopyTo(data, 84);
            }
        }

        /// <summary>
        /// A 256-byte field at offset 340 that ends at 596, where ProductId starts.
        /// </summary>
        public string ReceivedSerialNumber
        {
            get
            {
                string serialNumber = Encoding.UTF8.GetString(data, 340, 256);
                return serialNumber.TrimEnd(new char[] { '\0' });
            }
            set
            {
                byte[] val = new byte[256];
                if (value != null)
                {
                    int len = Math.Min(value.Length, 256);
                    byte[] text = Encoding.UTF8.GetBytes(value.ToCharArray(), 0, len);
                    Array.Copy(text, val, Math.Min(text.Length, val.Length));
                }
                val.CopyTo(data, 340);
            }
        }

        public int ProductId
        {
            // The last 4 bytes of the buffer, 596 to 599.
            get { return BitConverter.ToInt32(data, 596); }
            set
            {
                byte[] val = BitConverter.GetBytes(value);
                val.CopyTo(data, 596);
            }
        }
    }
}
