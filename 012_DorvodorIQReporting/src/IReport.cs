namespace Dorvodor.IQ.Reporting
{
    /// <summary>
    /// A report that draws itself on the print controller it is given.
    /// </summary>
    public interface IReport
    {
        IPrintController PrintController { get; set; }

        void Print();
    }
}
