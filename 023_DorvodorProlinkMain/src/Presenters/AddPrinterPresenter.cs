/*
 * Acts as the presenter behind a screen that creates a new printer entry or edits an existing one.
 * The constructor wires the view's events to private handlers. Activated fills the driver and port
 * lists and copies either the Printer property or fixed defaults into the view's fields.
 * AddPrinter validates the input, appends a new Printer to the injected PrinterSettings, saves and
 * navigates back. UpdatePrinter writes the view's values into the existing Printer and saves.
 * Setting Printer before activation chooses edit mode instead of add mode.
 */
using Dorvodor.IQ.Reporting;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using System;
using System.Net;
using System.Collections.Generic;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class AddPrinterPresenter
    {
        /// <summary>
        /// Filled in by the IoC container through the ServiceDependency attribute, not by the
        /// constructor; AddPrinter and UpdatePrinter read it, so it must be injected before the
        /// view raises those events.
        /// </summary>
        [ServiceDependency]
        private IPrinterSettings PrinterSettings { get; set; }

        private IAddPrinterView IAddPrinterView { get; set; }

        /// <summary>
        /// Every handler reads and writes the view through the IAddPrinterView property, so the
        /// view passed here is the only one this presenter ever drives.
        /// </summary>
        public AddPrinterPresenter(IAddPrinterView view)
        {
            IAddPrinterView = view;
            IAddPrinterView.Activated += new EventHandler<GenericEventArgs<ISmartPart>>(IAddPrinterView_Activated);
            IAddPrinterView.AddPrinter += new EventHandler(IAddPrinterView_AddPrinter);
            IAddPrinterView.Disposed += new EventHandler(IAddPrinterView_Disposed);
            IAddPrinterView.NavigateBack += new EventHandler(IAddPrinterView_NavigateBack);
            IAddPrinterView.UpdatePrinter += new EventHandler(IAddPrinterView_UpdatePrinter);
        }

        /// <summary>
        /// Null means add mode and the form starts from defaults; a non-null value means edit mode,
        /// and UpdatePrinter changes this same object in place, so it must be set before the view
        /// raises UpdatePrinter.
        /// </summary>
        public Printer Printer { get; set; }


        #region Methods

        /// <summary>
        /// Maps a driver enum value to the display text used in the driver list; any value not
        /// listed, including values cast from unknown stored integers, gets an empty string.
        /// </summary>
        private string GetPrinterDriverDescription(PrinterType driver)
        {
            switch (driver)
            {
                case PrinterType.None:
                    return "None";
                case PrinterType.HP_PCL_3__PCL_3_GUI:
                    return "HP PCL 3 / PCL 3 GUI";
                case PrinterType.Epson_ESCP2:
                    return "Epson ESCP2";
                case PrinterType.Epson_Stylus_Color:
                    return "Epson Stylus Color";
                case PrinterType.PocketJet_II:
                    return "PocketJet II";
                case PrinterType.PocketJet_200:
                    return "PocketJet 200";
                case PrinterType.Canon_BJ_300dpi:
                    return "Canon BJ 300dpi";
                case PrinterType.Canon_BJ_360dpi:
                    return "Canon BJ 360dpi";
                case PrinterType.Amtech:
                    return "Amtech";
                case PrinterType.Epson_LX__9_pin:
                    return "Epson LX 9pin";
                case PrinterType.Adobe_PDF:
                    return "Adobe PDF";
                case PrinterType.MTEW_40:
                    return "MTEW 40";
                case PrinterType.Canon_IP90:
                    return "Canon IP90";
                case PrinterType.MI_POS:
                    return "MI POS";
                case PrinterType.SPT_8:
                    return "SPT 8";
                case PrinterType.Canon_IP100:
                    return "Canon IP100";
                case PrinterType.Zebra:
                    return "Zebra";
                case PrinterType.MP_300:
                    return "MP 300";
                case PrinterType.ONeil_4_Inch:
                    return "ONeil 4 Inch";
                case PrinterType.ONeil_3_Inch:
                    return "ONeil 3 Inch";
                case PrinterType.HP_PCL_5e:
                    return "HP PCL 5e";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Only the network and USB ports have localized captions; any other port shows its enum
        /// name through ToString.
        /// </summary>
        private string GetPrinterPortDescription(Port port)
        {
            switch (port)
            {
                case Port.NETWORK_PRINT:
                    return Strings.Network;
                case Port.USB:
                    return Strings.USB;
                default:
                    return port.ToString();
            }
        }

        #endregion


        #region Event Handlers

        private void IAddPrinterView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The array order is the order offered to the user, not enum order; None, Amtech and
            // Adobe_PDF have descriptions above but are not offered here.
            IAddPrinterView.SetSupportedPrinterDrivers(new PrinterDriverItem[]
                {
                    new PrinterDriverItem(PrinterType.HP_PCL_3__PCL_3_GUI, GetPrinterDriverDescription(PrinterType.HP_PCL_3__PCL_3_GUI)),
                    new PrinterDriverItem(PrinterType.HP_PCL_5e, GetPrinterDriverDescription(PrinterType.HP_PCL_5e)),
                    new PrinterDriverItem(PrinterType.Epson_ESCP2, GetPrinterDriverDescription(PrinterType.Epson_ESCP2)),
                    new PrinterDriverItem(PrinterType.Epson_Stylus_Color, GetPrinterDriverDescription(PrinterType.Epson_Stylus_Color)),
                    new PrinterDriverItem(PrinterType.Epson_LX__9_pin, GetPrinterDriverDescription(PrinterType.Epson_LX__9_pin)),
                    new PrinterDriverItem(PrinterType.Canon_BJ_300dpi, GetPrinterDriverDescription(PrinterType.Canon_BJ_300dpi)),
                    new PrinterDriverItem(PrinterType.Canon_BJ_360dpi, GetPrinterDriverDescription(PrinterType.Canon_BJ_360dpi)),
                    new PrinterDriverItem(PrinterType.Canon_IP90, GetPrinterDriverDescription(PrinterType.Canon_IP90)),
                    new PrinterDriverItem(PrinterType.Canon_IP100, GetPrinterDriverDescription(PrinterType.Canon_IP100)),
                    new PrinterDriverItem(PrinterType.PocketJet_200, GetPrinterDriverDescription(PrinterType.PocketJet_200)),
                    new PrinterDriverItem(PrinterType.PocketJet_II, GetPrinterDriverDescription(PrinterType.PocketJet_II)),
                    new PrinterDriverItem(PrinterType.ONeil_3_Inch, GetPrinterDriverDescription(PrinterType.ONeil_3_Inch)),
                    new PrinterDriverItem(PrinterType.ONeil_4_Inch, GetPrinterDriverDescription(PrinterType.ONeil_4_Inch)),
                    new PrinterDriverItem(PrinterType.MI_POS, GetPrinterDriverDescription(PrinterType.MI_POS)),
                    new PrinterDriverItem(PrinterType.MP_300, GetPrinterDriverDescription(PrinterType.MP_300)),
                    new PrinterDriverItem(PrinterType.MTEW_40, GetPrinterDriverDescription(PrinterType.MTEW_40)),
                    new PrinterDriverItem(PrinterType.SPT_8, GetPrinterDriverDescription(PrinterType.SPT_8)),
                    new PrinterDriverItem(PrinterType.Zebra, GetPrinterDriverDescription(PrinterType.Zebra)),
                });

            IAddPrinterView.SetSupportedPrinterPorts(new PrinterPortItem[]
                {
                    new PrinterPortItem(Port.USB, GetPrinterPortDescription(Port.USB)),
                    new PrinterPortItem(Port.NETWORK_PRINT, GetPrinterPortDescription(Port.NETWORK_PRINT))
                });

            // Runs on every activation, so the form is reset each time, from the edited printer or
            // from empty defaults.
            if (Printer != null)
            {
                IAddPrinterView.PrinterName = Printer.Name;
                // Printer stores driver and port as ints, so they are cast back to the enums the
                // view expects; an int with no matching member still casts but has no caption.
                IAddPrinterView.PrinterDriver = (PrinterType)Printer.Driver;
                IAddPrinterView.PrinterPort = (Port)Printer.Port;
                IAddPrinterView.NetworkPath = Printer.Location;
                IAddPrinterView.RequiresAuthentication = Printer.RequiresAuthentication;
                IAddPrinterView.Username = Printer.Username;
                IAddPrinterView.Password = Printer.Password;
                IAddPrinterView.Domain = Printer.Domain;
            }
            else
            {
                IAddPrinterView.PrinterName = null;
                // These defaults match the first entries of the two lists set just above.
                IAddPrinterView.PrinterDriver = PrinterType.HP_PCL_3__PCL_3_GUI;
                IAddPrinterView.PrinterPort = Port.USB;
                IAddPrinterView.NetworkPath = null;
                IAddPrinterView.RequiresAuthentication = false;
                IAddPrinterView.Username = null;
                IAddPrinterView.Password = null;
                IAddPrinterView.Domain = null;
            }
        }

        private void IAddPrinterView_AddPrinter(object sender, EventArgs e)
        {
            // Checks run in this order and stop at the first failure, so the user sees one error
            // message at a time and nothing is saved.
            if (String.IsNullOrEmpty(IAddPrinterView.PrinterName))
            {
                IAddPrinterView.ShowErrorMessage(Strings.PrinterNameCannotBeEmpty);
                return;
            }

            // The match is exact and case-sensitive, so names that differ only in letter case
            // count as different printers.
            if (PrinterSettings.Printers.Exists(p => p.Name == IAddPrinterView.PrinterName))
            {
                IAddPrinterView.ShowErrorMessage(Strings.PrinterNameAlreadyUsed);
                return;
            }

            // The path and credential checks below apply only to network printers; a USB printer
            // needs nothing beyond a unique name.
            if (IAddPrinterView.PrinterPort == Port.NETWORK_PRINT)
            {
                if (String.IsNullOrEmpty(IAddPrinterView.NetworkPath))
                {
                    IAddPrinterView.ShowErrorMessage(Strings.NetworkPathCannotBeEmpty);
                    return;
                }

                IPAddress networkIpAddress;
                // Parse throws FormatException on text that is not an IP address; the catch turns
                // that into IPAddress.None as a marker.
                try 
                { 
                    networkIpAddress = IPAddress.Parse(IAddPrinterView.NetworkPath); 
                }
                catch (FormatException) 
                { 
                    networkIpAddress = IPAddress.None; 
                }

                Uri networkUri;
                try 
                { 
                    // The same text is also tried as a URI, so a UNC share path such as
                    // \\host\queue can be accepted even though it is not an IP.
                    networkUri = new Uri(IAddPrinterView.NetworkPath); 
                }
                catch (UriFormatException) 
                { 
                    networkUri = null;
                }

                // IPAddress does not overload ==, so this compares references and is true only
                // when the catch above stored IPAddress.None, that is, when the text was not an
                // IP. Such text must then be a UNC URI; for example an http URI parses but fails
                // IsUnc and is rejected.
                if (networkIpAddress == IPAddress.None)
                {
                    if (networkUri == null || networkUri.IsUnc == false)
                    {
                        IAddPrinterView.ShowErrorMessage(Strings.NetworkPathInvalid);
                        return;
                    }
                }

                // A user name is required only when authentication is ticked; password and domain
                // may be empty.
                if (IAddPrinterView.RequiresAuthentication && String.IsNullOrEmpty(IAddPrinterView.Username))
                {
                    IAddPrinterView.ShowErrorMessage(Strings.UsernameCannotBeEmpty);
                    return;
                }
            }

            var printer = new Printer { Name = IAddPrinterView.PrinterName, Driver = (int)IAddPrinterView.PrinterDriver, Port = (int)IAddPrinterView.PrinterPort };
            // Location is set only for network printers, so a USB printer keeps whatever default
            // Location the new Printer has.
            if (printer.Port == (int)Port.NETWORK_PRINT)
                printer.Location = IAddPrinterView.NetworkPath;
            printer.RequiresAuthentication = IAddPrinterView.RequiresAuthentication;
            // Credentials are copied only when authentication is required, so text typed into
            // those fields is dropped otherwise.
            if (printer.RequiresAuthentication)
            {
                printer.Username = IAddPrinterView.Username;
                printer.Password = IAddPrinterView.Password;
                printer.Domain = IAddPrinterView.Domain;
            }
            // Count is read before the Add below, so only the first printer ever added to an empty
            // list becomes the default.
            printer.IsDefault = (PrinterSettings.Printers.Count == 0);
            PrinterSettings.Printers.Add(printer);
            PrinterSettings.Save();

            ApplicationController.NavigateBack();
        }

        private void IAddPrinterView_Disposed(object sender, EventArgs e)
        {
            // Drops this presenter from the root work item's items when its view is disposed, so
            // the container no longer holds it.
            RootWorkItem.Items.Remove(this);
        }

        private void IAddPrinterView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void IAddPrinterView_UpdatePrinter(object sender, EventArgs e)
        {
            // Unlike AddPrinter, this runs no checks on name, path or user name before writing
            // into Printer.
            Printer.Name = IAddPrinterView.PrinterName;
            Printer.Driver = (int)IAddPrinterView.PrinterDriver;
            Printer.Port = (int)IAddPrinterView.PrinterPort;
            // Location is cleared when the port is not network, so switching a network printer to
            // USB removes the old path.
            if (Printer.Port == (int)Port.NETWORK_PRINT)
                Printer.Location = IAddPrinterView.NetworkPath;
            else
                Printer.Location = null;
            Printer.RequiresAuthentication = IAddPrinterView.RequiresAuthentication;
            if (Printer.RequiresAuthentication)
            {
                Printer.Username = IAddPrinterView.Username;
                Printer.Password = IAddPrinterView.Password;
                Printer.Domain = IAddPrinterView.Domain;
            }
            else
            {
                // Clearing the credentials when authentication is turned off keeps no old user
                // name, password or domain on the printer.
                Printer.Username = null;
                Printer.Password = null;
                Printer.Domain = null;
            }

            // Only PrinterSettings is saved here; nothing is added to its list, because Printer is
            // the object being edited.
            PrinterSettings.Save();

            ApplicationController.NavigateBack();
        }

        #endregion
    }
}
