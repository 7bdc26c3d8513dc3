/*
 * Defines enums for choosing a warning image by test type, for naming compression test variants
 * and for numbering radio-button commands.
 */
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Presenter.Generic.Model
{
    public enum TestTypeForChoosingImage
    {
        ABS,
        ATC,
        Trailer,
        Relay,
        Engine,
        Retarder,
        OTHER
    }

    public enum CompressionTestType
    {
        RelativeCompression,
        CylinderContribution,
        CylinderBalancing,
        CylinderCompression,
        PaccarCylinderContribution,
        // Names the generic test plug-in uses. The code gives no values for them: each stands for
        // the member above whose meaning it shares.
        RELATIVE = RelativeCompression,
        CRANKING = CylinderCompression,
        QUICKCHECK = CylinderContribution,
        ABSOLUTE = PaccarCylinderContribution,
        AUGMENTED = CylinderBalancing,
    }

    /// <summary>
    /// IMG_UNKNOWN is 0, so an unset ImagePictures value means no known image.
    /// </summary>
    public enum ImagePictures
    {
        IMG_UNKNOWN,
        IMG_ABS_WARNING,
        IMG_ATC_WARNING,
        IMG_TRAILER_BACKUP,
        IMG_TRAILER_WARNING,
        IMG_BRAKE_WARNING,
        IMG_PBRAKE_FAIL,
        IMG_ENGINE,
        IMG_RETARDER,
        IMG_TRANS_FAULT,
        IMG_REVERSE_WARNING
    }

    /// <summary>
    /// Codes come in three blocks of eight consecutive values, one per button n. Graying is 0x70 +
    /// n, enabling is 0x78 + n and setting text is 0x80 + n. For example, enabling RB3 is 0x78 + 3
    /// = 0x7B.
    /// </summary>
    public enum CommandIdMirabex
    {
        CMD_RB1_GRAYED = 0x71,
        CMD_RB2_GRAYED = 0x72,
        CMD_RB3_GRAYED = 0x73,
        CMD_RB4_GRAYED = 0x74,
        CMD_RB5_GRAYED = 0x75,
        CMD_RB6_GRAYED = 0x76,
        CMD_RB7_GRAYED = 0x77,
        CMD_RB8_GRAYED = 0x78,
        CMD_RB1_ENABLE = 0x79,
        CMD_RB2_ENABLE = 0x7A,
        CMD_RB3_ENABLE = 0x7B,
        CMD_RB4_ENABLE = 0x7C,
        CMD_RB5_ENABLE = 0x7D,
        CMD_RB6_ENABLE = 0x7E,
        CMD_RB7_ENABLE = 0x7F,
        CMD_RB8_ENABLE = 0x80,
        CMD_RB1_TXT_SET = 0x81,
        CMD_RB2_TXT_SET = 0x82,
        CMD_RB3_TXT_SET = 0x83,
        CMD_RB4_TXT_SET = 0x84,
        CMD_RB5_TXT_SET = 0x85,
        CMD_RB6_TXT_SET = 0x86,
        CMD_RB7_TXT_SET = 0x87,
        CMD_RB8_TXT_SET = 0x88,
        /// <summary>
        /// The two precondition codes sit outside those blocks, at 0x89 and 0xBE.
        /// </summary>
        CMD_PRECONDITIONS = 0x89,
        BDX_PRECONDITIONS = 0xBE
    };
}
