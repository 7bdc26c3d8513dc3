namespace Dorvodor.IQ.Reporting
{
    /// <summary>
    /// Printer drivers. The values are the PrintCE driver numbers; Pdf is the program's own PDF
    /// writer (PdfPrintController) and has no PrintCE driver.
    /// </summary>
    public enum PrinterType
    {
        None = -1,
        HP_PCL_3__PCL_3_GUI = 0,
        Epson_ESCP2 = 1,
        Epson_Stylus_Color = 2,
        PocketJet_II = 3,
        PocketJet_200 = 4,
        Canon_BJ_300dpi = 5,
        Canon_BJ_360dpi = 6,
        Amtech = 7,
        Epson_LX__9_pin = 8,
        Adobe_PDF = 9,
        MTEW_40 = 10,
        Canon_IP90 = 11,
        MI_POS = 12,
        SPT_8 = 13,
        Canon_IP100 = 14,
        Zebra = 15,
        MP_300 = 16,
        ONeil_4_Inch = 17,
        ONeil_3_Inch = 18,
        HP_PCL_5e = 19,
        Pdf = 100,
        Laser = HP_PCL_5e,
        PocketJetII = PocketJet_II,
        PocketJet200 = PocketJet_200,
        AdobePDF = Adobe_PDF
    }

    /// <summary>
    /// Printer ports, numbered as PrintCE takes them.
    /// </summary>
    public enum Port
    {
        USB = 0,
        NETWORK_PRINT = 1,
        Bluetooth = 2,
        Network = NETWORK_PRINT,
        NetworkPrinter = NETWORK_PRINT
    }

    public enum ColorMode
    {
        Monochrome,
        Color
    }

    public enum PaperOrientation
    {
        Portrait,
        Landscape
    }

    public enum PaperSelection
    {
        Letter
    }

    /// <summary>
    /// Text placement flags; horizontal and vertical flags combine.
    /// </summary>
    [System.Flags]
    public enum TextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
        Bottom = 4,
        VerticalCenter = 8
    }
}
