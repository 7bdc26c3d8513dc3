using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Shell
{
    class AutoIdItemSorter
    {
        /// <summary>
        /// Builds a new list with the units in a fixed display order: first the J1708 unit, then
        /// each chosen J1939, Landing and VocomJ1939 unit, then everything else in its input order.
        /// The input collection itself is never changed.
        /// </summary>
        public static List<AutoIdItem> SortAutoIdItems(IEnumerable<AutoIdItem> autoIdItems)
        {
            List<AutoIdItem> sortedAutoIdItems = new List<AutoIdItem>();

            // A null input gives an empty list rather than an exception.
            if (autoIdItems == null)
            {
                return sortedAutoIdItems;
            }

            // Items are removed from this working copy as they are placed. Whatever is left at the
            // end is appended unchanged.
            List<AutoIdItem> autoIdItemsCopy = new List<AutoIdItem>(autoIdItems);

            //First, add the J1708 AutoIdItem.
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Is this a J1708 AutoIdItem?
                if (autoIdItem.Protocol == (Protocol.J1708))
                {
                    sortedAutoIdItems.Add(autoIdItem);
                    autoIdItemsCopy.Remove(autoIdItem);
                    // Removing from a list while a foreach is enumerating it makes the next
                    // MoveNext throw. Every loop that walks autoIdItemsCopy directly must
                    // therefore stop right after its one removal, so only the first match is
                    // taken.
                    break;
                }
            }

            // This array snapshot lets the next loop remove every match from the list without
            // breaking out early. It is the only way to take more than one item in a step.
            AutoIdItem[] autoIdItemsCopyArray = autoIdItemsCopy.ToArray();

            //Get the AutoIdItems with J1939Pros at ECU ID 0 since its the topmost OEM ECU.
            foreach (AutoIdItem autoIdItem in autoIdItemsCopyArray)
            {
                //Is this the J1939Pro AutoIdItem?
                if (autoIdItem.Protocol == (Protocol.J1939) && autoIdItem.EcuId == 0)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    // Every J1939 unit at EcuId 0 is kept, in input order, with none skipped.
                    autoIdItemsCopy.Remove(autoIdItem);
                }
            }

            //Get the AutoIdItems with J1939Pro from the EMS.
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Is this a J1939Pro AutoIdItem?
                if (autoIdItem.Protocol == (Protocol.J1939) && autoIdItem.EcuId == 1)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    autoIdItemsCopy.Remove(autoIdItem);
                    break;
                }
            }

            //Get the AutoIdItems with J1939Pro at ECU ID 1 since its the 2nd topmost OEM ECU.
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Is this a J1939Pro AutoIdItem?
                if (autoIdItem.Protocol == (Protocol.J1939) && autoIdItem.EcuId == 1)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    autoIdItemsCopy.Remove(autoIdItem);
                    break;
                }
            }

            //Get the AutoIdItems with J1939Canned at ECU ID 128 (EBS) since its the 3rd topmost OEM ECU.
            autoIdItemsCopyArray = autoIdItemsCopy.ToArray();
            // The snapshot is taken again here because earlier steps changed the list. A stale
            // array would offer items that have already been placed.
            foreach (AutoIdItem autoIdItem in autoIdItemsCopyArray)
            {
                //Is this the J1939Canned AutoIdItem?
                if (autoIdItem.Protocol == (Protocol.J1939Canned) && autoIdItem.EcuId == 128)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    // Every J1939Canned unit at EcuId 128 is moved, not just the first one.
                    autoIdItemsCopy.Remove(autoIdItem);
                }
            }

            //Get the AutoIdItems with J1939Landline
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Is this a J1939Landline AutoIdItem?
                if (autoIdItem.Protocol == (Protocol.Landing) && autoIdItem.EcuId == 0)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    autoIdItemsCopy.Remove(autoIdItem);
                    break;
                }
            }

            //Get the AutoIdItems with J1939CCDDetroit.
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Is the EcuId 175?
                if (autoIdItem.Protocol == (Protocol.J1939Canned) && autoIdItem.EcuId == 175)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    autoIdItemsCopy.Remove(autoIdItem);
                    break;
                }
            }

            //Get the AutoIdItems with J1939Vocom.
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Is the EcuId 2016 (Proposed J1939 Support) or 0 (talk-only mode) for Vocom?
                if (autoIdItem.Protocol == (Protocol.VocomJ1939))
                {
                    // For VocomJ1939, either EcuId matches. Whichever of the two comes first in
                    // the list is placed, and any later match falls through to the trailing group.
                    if ((autoIdItem.EcuId == 2016) || (autoIdItem.EcuId == 0))
                    {
                        //Add it in position of the array and move it out of AutoIdItemsCopy.
                        sortedAutoIdItems.Add(autoIdItem);
                        autoIdItemsCopy.Remove(autoIdItem);
                        break;
                    }
                }
            }

            //Get the AutoIdItems with J1939Cummins.
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Do we have a J1939Pro at EcuId 11 (FADEC?)
                if (autoIdItem.Protocol == (Protocol.J1939) && autoIdItem.EcuId == 11)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    autoIdItemsCopy.Remove(autoIdItem);
                    break;
                }
            }
            
            //Get the AutoIdItems with J1939Canned at EcuId 136.
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Is the EcuId 136 (M6 Headlamp Control Unit (HCU))?
                if (autoIdItem.Protocol == (Protocol.J1939Canned) && autoIdItem.EcuId == 136)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    autoIdItemsCopy.Remove(autoIdItem);
                    break;
                }
            }

            //Get the AutoIdItems with J1939 that's at EcuId 3 which is SCR (after-treatment device)?
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Do we have a J1939Pro at EcuId 3?
                if (autoIdItem.Protocol == (Protocol.J1939) && autoIdItem.EcuId == 3)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    autoIdItemsCopy.Remove(autoIdItem);
                    break;
                }
            }

            //Get the AutoIdItems with J1939Canned that's at EcuId 130 (Transmission).
            foreach (AutoIdItem autoIdItem in autoIdItemsCopy)
            {
                //Do we have a J1939Canned at EcuId 130?
                if (autoIdItem.Protocol == (Protocol.J1939Canned) && autoIdItem.EcuId == 130)
                {
                    //Add it in position of the array and move it out of AutoIdItemsCopy.
                    sortedAutoIdItems.Add(autoIdItem);
                    autoIdItemsCopy.Remove(autoIdItem);
                    break;
                }
            }

            // Units that matched no rule, and extra matches left behind by the single-take steps,
            // keep their relative input order at the end.
            sortedAutoIdItems.AddRange(autoIdItemsCopy);
            return sortedAutoIdItems;
        }
    }
}
