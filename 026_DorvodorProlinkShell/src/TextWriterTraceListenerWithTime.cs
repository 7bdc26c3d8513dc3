/*
 * Prefixes the text of each Write and WriteLine overload shown here with the milliseconds elapsed
 * since the listener was built, as an eight-digit zero-padded number in brackets followed by two
 * spaces. Each constructor calls the matching TextWriterTraceListener constructor and records the
 * starting tick count. Each override formats its text, then hands it to the base method, which
 * does the writing.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Dorvodor.Prolink.Shell
{
	class TextWriterTraceListenerWithTime : TextWriterTraceListener
	{
        /// <summary>
        /// Environment.TickCount taken once at construction; every constructor sets it, and
        /// ElapsedTime measures from it.
        /// </summary>
        private int startTime;

		public TextWriterTraceListenerWithTime() : base()
		{
		    this.startTime = Environment.TickCount;
		}

        public TextWriterTraceListenerWithTime(Stream stream)
            : base(stream)
        {
            this.startTime = Environment.TickCount;
        }

        public TextWriterTraceListenerWithTime(string fileName)
            : base(fileName)
        {
            this.startTime = Environment.TickCount;
        }

        public TextWriterTraceListenerWithTime(TextWriter writer)
            : base(writer)
        {
            this.startTime = Environment.TickCount;
        }

        public TextWriterTraceListenerWithTime(Stream stream, string name)
            : base(stream, name)
        {
            this.startTime = Environment.TickCount;
        }

        public TextWriterTraceListenerWithTime(string fileName, string name)
            : base(fileName, name)
        {
            this.startTime = Environment.TickCount;
        }

        public TextWriterTraceListenerWithTime(TextWriter writer, string name)
            : base(writer, name)
        {
            this.startTime = Environment.TickCount;
        }


        /// <summary>
        /// Subtracts the stored tick count from the current one, e.g. start 1000, now 4500 gives
        /// 3500. The zero padding sets only a minimum width, so values above 99999999 print with
        /// more digits.
        /// </summary>
        private int ElapsedTime
        {
            get { return Environment.TickCount - this.startTime; }
        }

        public override void Write(object o)
        {
            // For 3500 ms and "ready", the text passed on is "[00003500]  ready".
            base.Write(string.Format("[{0:00000000}]  {1}", this.ElapsedTime, o));
        }

        public override void Write(object o, string category)
        {
            // Only the message gets the prefix; the category goes to the base unchanged.
            base.Write(string.Format("[{0:00000000}]  {1}", this.ElapsedTime, o), category);
        }

        public override void Write(string message)
        {
            base.Write(string.Format("[{0:00000000}]  {1}", this.ElapsedTime, message));
        }

        public override void Write(string message, string category)
        {
            base.Write(string.Format("[{0:00000000}]  {1}", this.ElapsedTime, message), category);
        }

        public override void WriteLine(object o)
        {
            // Same prefix as Write; the base method adds the line ending.
            base.WriteLine(string.Format("[{0:00000000}]  {1}", this.ElapsedTime, o));
        }

        public override void WriteLine(object o, string category)
        {
            base.WriteLine(string.Format("[{0:00000000}]  {1}", this.ElapsedTime, o), category);
        }

        public override void WriteLine(string message)
        {
            base.WriteLine(string.Format("[{0:00000000}]  {1}", this.ElapsedTime, message));
        }

        public override void WriteLine(string message, string category)
        {
            base.WriteLine(string.Format("[{0:00000000}]  {1}", this.ElapsedTime, message), category);
        }
    }
}
