/*
 * Stores task options: a lat/lon move flag, the start arm mode, the observation zones for start,
 * turn point and finish, and an integer view state. The constructor runs Init and then sets the
 * Text caption. Load walks the children of a settings node into these fields and keeps
 * unrecognised children in OtherChilds. Save writes the known elements in a fixed order inside a
 * "task" element, followed by the kept extras.
 */
using System;
using System.Xml.XPath;
using System.Xml;

namespace GalveDex.XML.Structure.Settings
{
    [Serializable()]
    public class TaskSettings : SettingsBase
    {
        bool moveByLatLon;
        bool useTaskArm;
        /// <summary>
        /// The zones are created here so that Init, called from the constructor, can reset them.
        /// Load passes them by ref, so the read helper can replace the objects.
        /// </summary>
        ObsZoneBase ozStart = new ObsZoneBase();
        ObsZoneBase ozPoint = new ObsZoneBase();
        ObsZoneBase ozFinish = new ObsZoneBase();
        int taskViewState;

        [System.ComponentModel.DisplayName("Use start arm mode")]
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.TypeConverter(typeof(Core.Converters.YesNoConverter))]
        public bool UseTaskArm
        {
            get { return this.useTaskArm; }
            set { this.useTaskArm = value; }
        }

        [System.ComponentModel.DisplayName("Start Zone")]
        [System.ComponentModel.Category(" ")]
        public ObsZoneBase OzStart
        {
            get { return this.ozStart; }
            set { this.ozStart = value; }
        }

        [System.ComponentModel.DisplayName("Point Zone")]
        [System.ComponentModel.Category(" ")]
        public ObsZoneBase OzPoint
        {
            get { return this.ozPoint; }
            set { this.ozPoint = value; }
        }

        [System.ComponentModel.DisplayName("Finish Zone")]
        [System.ComponentModel.Category(" ")]
        public ObsZoneBase OzFinish
        {
            get { return this.ozFinish; }
            set { this.ozFinish = value; }
        }

        public TaskSettings()
        {
            Init();
            this.Text = "Task";
        }

        public override void Init()
        {
            this.moveByLatLon = false;
            this.useTaskArm = false;

            this.taskViewState = 0;

            // Each zone is reset and then given its own style. a1 and r1 are written to the
            // fields, skipping the clamps; a1 = π is 180 degrees, the maximum that A1 allows.
            ozStart.Init();
            ozStart.Style = OzStyle.Next;
            ozStart.a1 = Math.PI;
            ozStart.r1 = 500;

            ozPoint.Init();
            ozPoint.Style = OzStyle.Symmetric;
            ozPoint.a1 = Math.PI;
            ozPoint.r1 = 500;

            ozFinish.Init();
            ozFinish.Style = OzStyle.Prev;
            ozFinish.a1 = Math.PI;
            ozFinish.r1 = 500;
        }

        public override bool Load(XPathNavigator e)
        {
            // Cleared first so that a second Load does not accumulate unknown children from an
            // earlier one.
            OtherChilds.Clear();
            // With no children, false is returned and every field keeps its current value.
            if (!e.HasChildren)
                return false;

            // Moves the caller's navigator itself; after the loop it is left on the last child.
            e.MoveToFirstChild();
            do
            {
                switch (e.LocalName)
                {
                    case "movebylatlon":
                        ReadBool(e, ref this.moveByLatLon);
                        break;
                    case "usearm":
                        ReadBool(e, ref this.useTaskArm);
                        break;
                    case "ozstart":
                        ReadObsZone(e, ref this.ozStart);
                        break;
                    case "ozpoint":
                        ReadObsZone(e, ref this.ozPoint);
                        break;
                    case "ozfinish":
                        ReadObsZone(e, ref this.ozFinish);
                        break;
                    case "taskview":
                        ReadInt(e, ref this.taskViewState);
                        break;
                    default:
                        // Clone snapshots the current position; the shared navigator keeps moving
                        // on the next iteration.
                        OtherChilds.Add(e.Clone());
                        break;
                }
            } while (e.MoveToNext());
            
            return true;
        }

        public override void Save(XmlWriter e)
        {
            e.WriteStartElement("task");

            WriteBool(e, "movebylatlon", this.moveByLatLon);
            WriteBool(e, "usearm", this.UseTaskArm);
            WriteObsZone(e, "ozstart", this.OzStart);
            WriteObsZone(e, "ozpoint", this.OzPoint);
            WriteObsZone(e, "ozfinish", this.OzFinish);
            WriteInt(e, "taskview", this.taskViewState);

            // Unknown children are written after the known elements, whatever their original
            // position was.
            SaveOthers(e);

            e.WriteEndElement();
        }
    }
}
