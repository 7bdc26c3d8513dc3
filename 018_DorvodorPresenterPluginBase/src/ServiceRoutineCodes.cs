/*
 * Maps numeric routine reason codes to readable status text. The nested enum names each known
 * code. GetReturnCodeStatus first checks that an int matches a defined member, then switches on it
 * for a fixed message; anything without a message comes back as a formatted hex code.
 */
using System;

namespace Dorvodor.Presenter.Plugin.Base
{
    /// <summary>
    /// Holds only a nested enum and a static method, so it is used without creating an instance.
    /// </summary>
    public class ServiceRoutineCodes
    {

        /// <summary>
        /// Every value fits in one byte except rc_no_response_ECU, which is 0xFFFF (65535).
        /// </summary>
        public enum EReasonStatus
        {
            /// <summary>
            /// Takes the implicit value 0, so a status of 0 maps to "No Status".
            /// </summary>
            rc_no_status,
            rc_sns=0x11,                                   /* Service not supported */    
            rc_sfns_if=0x12,                               /* Sub function not supported-invalid format */
            rc_iml_if=0x13,                                /* Incorrect message length or invalid format */
            rc_cncrse=0x22,                                /* Conditions not correct/request sequence error */
            rc_rnc=0x23,                                   /* Routine not complete */
            rc_rse=0x24,                                   /* Request sequence error */
            rc_roor=0x31,                                  /* Request out of range */
            rc_sad=0x33,                                   /* Security access denied */
            rc_ik=0x35,                                    /* Invalid key */
            rc_enoa=0x36,                                  /* Exceed number of attempts */
            rc_rtdne=0x37,                                 /* Required time delay not expired */
            /// <summary>
            /// These four codes and rc_wds have no case in the switch, so their text comes from the
            /// fallback format; for example, 0x61 gives "Test failed (RC=61)."
            /// </summary>
            rc_rne_wr=0x61,
            rc_rne_nr=0x62,
            rc_rae_wr=0x63,
            rc_rae_nr=0x64,
            rc_rcr_rp=0x78,                                /* Request correctly received-response pending */
            rc_sfns_as=0x7E,                               /* Sub-function not supported in active session */
            rc_wds=0x7F,
            rc_schdfull=0x81,                              /* Scheduler full */
            rc_voltrng=0x83,                               /* Voltage out of range fault */
            rc_progfail=0x85,                              /* General programming failure */
            rc_dev_type_err = 0x89,                 /* Device type error */
            rc_rfd_ds=0x99,                                /* Ready for download-dtc stored */
            rc_dcle=0xE3,                                  /* Device control limit exceed */
            rc_no_response_ECU = 0xFFFF                /* No Response From Engine Control Unit */
        }

		/// <summary>
		/// Accepts any int and does not throw for out-of-range input, because every value either
		/// matches a case or falls through to the format at the end.
		/// </summary>
		public static string GetReturnCodeStatus(int status)
        {
            // IsDefined gets an int, the enum's underlying type, so it tests the value without
            // throwing; undefined numbers such as 0x10 skip the switch entirely.
            if (Enum.IsDefined(typeof(EReasonStatus), status))
            {
                switch ((EReasonStatus)status)
                {
                    case EReasonStatus.rc_no_status:
                        return "No Status";
                    case EReasonStatus.rc_sns:
                        return "Service not supported";
                    case EReasonStatus.rc_sfns_if:
                        return "Sub function not supported-invalid format";
                    case EReasonStatus.rc_iml_if:
                        return "Incorrect message length or invalid format";
                    case EReasonStatus.rc_cncrse:
                        return "Conditions not correct or request sequence error";
                    case EReasonStatus.rc_rnc:
                        return "Routine not complete";
                    case EReasonStatus.rc_rse:
                        return "Request sequence error";
                    case EReasonStatus.rc_roor:
                        return "Request out of range";
                    case EReasonStatus.rc_sad:
                        return "Security access denied";
                    case EReasonStatus.rc_ik:
                        return "Invalid key";
                    case EReasonStatus.rc_enoa:
                        return "Exceed number of attempts";
                    case EReasonStatus.rc_rtdne:
                        return "Required time delay not expired";
                    case EReasonStatus.rc_rcr_rp:
                        return "Request correctly received-response pending";
                    case EReasonStatus.rc_sfns_as:
                        return "Sub-function not supported in active session";
                    case EReasonStatus.rc_schdfull:
                        return "Scheduler full";
                    case EReasonStatus.rc_voltrng:
                        return "Voltage out of range fault";
                    case EReasonStatus.rc_progfail:
                        return "General programming failure";
                    case EReasonStatus.rc_dev_type_err:
                        return "Device type error";
                    case EReasonStatus.rc_rfd_ds:
                        return "Ready for download-dtc stored";
                    case EReasonStatus.rc_dcle:
                        return "Device control limit exceed";
                    // This case matches 0xFFFF, so only a status of 65535 gets this text.
                    case EReasonStatus.rc_no_response_ECU:
                        return "NO response from ECU";
                }
            }

            // X2 prints uppercase hex padded to at least two digits: 5 gives "RC=05", 0x1FF gives
            // "RC=1FF", and a negative int such as -1 prints all eight digits, "RC=FFFFFFFF".
            return string.Format("Test failed (RC={0:X2}).", status);
        }
    }
}
