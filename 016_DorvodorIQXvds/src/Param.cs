/*
 * Parameter type, direction and name. Name stays null until it is set.
 */
using System.Text;

namespace Dorvodor.IQ.Xvds
{
    public struct Param
    {
        public byte Type;
        public byte Direction;
        public StringBuilder Name;
    }
}
