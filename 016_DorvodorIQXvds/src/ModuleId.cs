/*
 * Numeric module ids. Generic modules get small values, and vehicle modules start at 100, most of
 * them in blocks in the 1000s. The 1300 entries are listed after 1325 and 1326, so declaration
 * order is not numeric order.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum ModuleId
    {
        None = 0,
        GenericDTC = 4,
        OBD2 = 5,
        LMT = 6,
        HMMWV = 7,
            
        // Vehicle Modules start at 0x64.
        GMALDL = 0x64 * 1,
        HDS = 1001,
        HDS_OBD = 1002,
            
            
        Demo = 1048,
        AutoID = 1049,
        DDEC345 = 1050,
        DDEC6 = 1051,

        MBE = 1100,
        CatACERTPre2007 = 1150,
        CatACERT = 1151,
            
        Int123Box = 1325,
        IntMaxxforce = 1326,

        AllisonCECI = 1300,
        AllisonWTEC_II_III = 1301,
        AllisonGen3 = 1302,
        AllisonGen4 = 1303,

        MirabexAir = 1200,
        MirabexHydraulic = 1201,

        BendixAir = 1250,


    };
}
