/*
 * A view contract that carries an account's contact details as eleven strings, each readable and
 * writable, and joins the shared Prolink view base with the IoC smart part interface.
 */
using Dorvodor.Prolink.Infrastructure.Interfaces;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    public interface IAccountDetailsView : IProlinkView, ISmartPart
    {
        string FullName { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string Region { get; set; }
        string PostalCode { get; set; }
        string Country { get; set; }
        string CompanyName { get; set; }
        string UserPhone { get; set; }
        string CompanyPhone { get; set; }
        string Email { get; set; }
    }
}
