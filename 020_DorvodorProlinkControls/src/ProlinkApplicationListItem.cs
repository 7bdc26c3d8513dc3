/*
 * Defines a touch-list item for an application entry that holds a logo, a cab status, a
 * registration status, a version, usage counts, a progress percentage and a task label and type.
 * Each setter stores the new value and calls UpdateItem only when the value actually changes, so
 * assigning an equal value causes no redraw. TaskType also reports its change to the owning
 * ProlinkApplicationList before the redraw. Sub-items are created lazily, and reading them always
 * yields at least one entry.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Dorvodor.IQ.CabSupport;
    using Dorvodor.IQ.Platform;
    using ActivationCodeDecoder = Dorvodor.IQ.Xvds;
    using Dorvodor.IQ.TouchControls;
    using System.Drawing;
    using Dorvodor.CE.IO;
    using Dorvodor.IQ.Common;
    using Dorvodor.IQ.Platform.Extensions;
    using Dorvodor.CE.Windows.Forms;

    public class ProlinkApplicationListItem : TouchListItem
    {
        private int progressPercent;
        private int maxUsageCount;
        private int usageCount;
        private CabStatus cabStatus;
        /// <summary>
        /// Nullable, so the item can hold "no status set" as null, which is distinct from any
        /// RegistrationStatus value.
        /// </summary>
        private ActivationCodeDecoder.RegistrationStatus? registrationStatus;
        private Version version;
        private ProlinkApplicationListItemTaskType taskType;
        private TouchListSubItemCollection subItems;
        private string taskText;        
        private Image logo;

        /// <summary>
        /// Only the parameterless constructor sets the 32-pixel row height. The text constructor
        /// leaves ItemHeight at whatever the base class gives it.
        /// </summary>
        public ProlinkApplicationListItem()
        {
            this.ItemHeight = 32;
        }

        public ProlinkApplicationListItem(string text)
            : base(text)
        {
        }

        public override IList<ITouchListSubItem> BaseSubItems
        {
            get { return this.SubItems; }
        }

        /// <summary>
        /// The setter does not clamp the value. Any int, including values outside 0 to 100, is
        /// stored and triggers a redraw.
        /// </summary>
        public int ProgressPercent
        {
            get
            {
                return progressPercent;
            }
            set
            {
                if (progressPercent != value)
                {
                    progressPercent = value;
                    this.UpdateItem();
                }
            }
        }

        public CabStatus CabStatus
        {
            get
            {
                return cabStatus;
            }
            set
            {
                if (cabStatus != value)
                {
                    cabStatus = value;
                    this.UpdateItem();
                }
            }
        }

        public Image Logo
        {
            get
            {
                return logo;
            }
            set
            {
                if (logo != value)
                {
                    logo = value;
                    this.UpdateItem();
                }
            }
        }

        public int MaxUsageCount
        {
            get
            {
                return maxUsageCount;
            }
            set
            {
                if (maxUsageCount != value)
                {
                    maxUsageCount = value;
                    this.UpdateItem();
                }
            }
        }

        /// <summary>
        /// Returns null when the item is detached or belongs to a list of another type. The
        /// TaskType setter relies on that null check to decide whether to notify a list.
        /// </summary>
        public ProlinkApplicationList ProlinkApplicationList
        {
            get { return this.TouchList as ProlinkApplicationList; }
            internal set { this.TouchList = value; }
        }

        public string TaskText
        {
            get
            {
                return taskText;
            }
            set
            {
                if (taskText != value)
                {
                    taskText = value;
                    this.UpdateItem();
                }
            }
        }

        public ProlinkApplicationListItemTaskType TaskType
        {
            get
            {
                return taskType;
            }
            set
            {
                if (taskType != value)
                {
                    taskType = value;

                    // The owning list is told about the new task type before the item redraws, so
                    // the list's handler sees the updated TaskType. A detached item only redraws.
                    if (this.ProlinkApplicationList != null)
                    {
                        this.ProlinkApplicationList.OnItemTaskTypeChanged(this);
                    }

                    this.UpdateItem();
                }
            }
        }

        public ActivationCodeDecoder.RegistrationStatus? RegistrationStatus
        {
            get
            {
                return registrationStatus;
            }
            set
            {
                // This uses lifted nullable comparison. Changing from null to any status, or from
                // any status to null, counts as a change and redraws the item.
                if (registrationStatus != value)
                {
                    registrationStatus = value;
                    this.UpdateItem();
                }
            }
        }

        /// <summary>
        /// Backs BaseSubItems. On first read it creates the collection, and whenever the collection
        /// is empty it adds one empty sub-item, so index 0 can always be read.
        /// </summary>
        public TouchListSubItemCollection SubItems
        {
            get
            {
                if (subItems == null)
                {
                    subItems = new TouchListSubItemCollection(this);
                }

                if (subItems.Count == 0)
                {
                    subItems.Add(new TouchListSubItem(this, string.Empty));
                }

                return subItems;
            }
        }

        public int UsageCount
        {
            get
            {
                return usageCount;
            }
            set
            {
                if (usageCount != value)
                {
                    usageCount = value;
                    this.UpdateItem();
                }
            }
        }

        public Version Version
        {
            get
            {
                return version;
            }
            set
            {
                // System.Version overloads !=, so it compares by value. Assigning a different
                // Version instance with equal components does not redraw; null versus non-null
                // does.
                if (version != value)
                {
                    version = value;
                    this.UpdateItem();
                }
            }
        }

        /// <summary>
        /// Shows Text, not the version or status fields.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
