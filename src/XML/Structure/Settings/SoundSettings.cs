/*
 * Holds the sound settings (vario tone, voice and alarm options) as fields shown in a property
 * grid through attributed properties, and reads them from and writes them to a "sound" XML
 * element. Two nested classes each wrap a 75-slot bool array, one slot per member of the private
 * Notify enum, and give some slots named on/off properties; a member's slot is its enum value
 * minus NOTIFY_FIRSTITEM. The constructor runs Init to fill defaults. Load then overwrites only
 * the fields whose elements it finds and keeps unknown elements in OtherChilds, and Save writes
 * the same element names before calling SaveOthers. Tone frequencies below and above the centre
 * are stored as offsets from it, so the centre must be set first.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel;
using GalveDex.Core;
using GalveDex.Core.Converters;

namespace GalveDex.XML.Structure.Settings {
  [Serializable()]
  public class SoundSettings : SettingsBase {
    #region CustomVoiceNotify
    /// <summary>
    /// Per-message voice switches. arr has a slot for every Notify member, though only some slots
    /// have a named property. The others are reached only through the indexer, Init, Load and Save,
    /// and they still round-trip through the voicemsg string.
    /// </summary>
    [Serializable()]
    public class CustomVoiceNotify {
      /// <summary>
      /// Public so Save can pass it straight to WriteBoolArray. Its length must stay N_NOTIFY,
      /// because Init and Load index it from 0 to N_NOTIFY - 1.
      /// </summary>
      public bool[] arr = new bool[N_NOTIFY];

      /// <summary>
      /// Raw slot access by position rather than by Notify member, used by Init and Load; position
      /// 0 is SELECTPILOT. An index outside 0..74 makes the array throw IndexOutOfRangeException.
      /// </summary>
      public bool this[int i] {
        get { bool r = arr[i]; return r; }
        set { arr[i] = value; }
      }

      /// <summary>
      /// Returns an empty string, so anything that shows this object through ToString, such as the
      /// collapsed Messages row of an expandable property, shows no type name.
      /// </summary>
      public override string ToString() {
        return "";
      }
      /// <summary>
      /// Maps a Notify member to its slot by subtracting the enum's base value. For example, STALL
      /// is the sixteenth member, so (int)STALL - NOTIFY_FIRSTITEM gives slot 15.
      /// </summary>
      private bool GET(SoundSettings.Notify n) {
        bool r = arr[(int)n - NOTIFY_FIRSTITEM]; return r;
      }
      /// <summary>
      /// Same mapping as GET. Every named property below goes through this pair, so a property's
      /// slot depends only on where its member sits in Notify.
      /// </summary>
      private void SET(SoundSettings.Notify n, bool b) { arr[(int)n - NOTIFY_FIRSTITEM] = b; }

      /// <summary>
      /// TypeConverter names OnOffConverter as the converter editors use for this bool, and
      /// DisplayName gives the grid label. Each property that follows repeats this pattern for one
      /// Notify member.
      /// </summary>
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Approaching to airspace")]
      public bool ApproachingToAs {
        get { return GET(Notify.APPROACHINGTOAS); }
        set { SET(Notify.APPROACHINGTOAS, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Airspace collision")]
      public bool AsCollision {
        get { return GET(Notify.ASCOLLISION); }
        set { SET(Notify.ASCOLLISION, value); }
      }

      [DisplayName("Warning altitude")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool WarningAltitude {
        get { return GET(Notify.WARNINGALTITUDE); }
        set { SET(Notify.WARNINGALTITUDE, value); }
      }
      [DisplayName("Flarm traffic")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool FlarmTraffic {
        get { return GET(Notify.FLARMTRAFFIC); }
        set { SET(Notify.FLARMTRAFFIC, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Flarm collision")]
      public bool FlarmCollision {
        get { return GET(Notify.FLARMCOLLISION); }
        set { SET(Notify.FLARMCOLLISION, value); }
      }
      [DisplayName("Flarm obstacle")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool FlarmObstacle {
        get { return GET(Notify.FLARMOBSTACLE); }
        set { SET(Notify.FLARMOBSTACLE, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Flarm alert zone")]
      public bool FlarmAlertZone {
        get { return GET(Notify.FLARMALERTZONE); }
        set { SET(Notify.FLARMALERTZONE, value); }
      }

      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Stall!")]
      public bool Stall {
        get { return GET(Notify.STALL); }
        set { SET(Notify.STALL, value); }
      }
      [DisplayName("Overspeed")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool Overspoed {
        get { return GET(Notify.OVERSPEED); }
        set { SET(Notify.OVERSPEED, value); }
      }
      /// <summary>
      /// AVGVARIO_CALLOUT is slot 72. This class binds a property to it and CustomAlarmNotify does
      /// not.
      /// </summary>
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Call out average vario")]
      public bool AvgVario {
        get { return GET(Notify.AVGVARIO_CALLOUT); }
        set { SET(Notify.AVGVARIO_CALLOUT, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Check landing gear")]
      public bool CheckLandingGear {
        get { return GET(Notify.CHECKLANDINGGEAR); }
        set { SET(Notify.CHECKLANDINGGEAR, value); }
      }
      [DisplayName("Check gear")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool CheckGear {
        get { return GET(Notify.CHECKGEAR); }
        set { SET(Notify.CHECKGEAR, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Airbrakes unlocked")]
      public bool AirBrakesUnlocked {
        get { return GET(Notify.AIRBRAKESUNLOCKED); }
        set { SET(Notify.AIRBRAKESUNLOCKED, value); }
      }
      [DisplayName("Airbrakes unlocked (critical)")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool AirBrakesCritical {
        get { return GET(Notify.AIRBRAKESCRITICAL); }
        set { SET(Notify.AIRBRAKESCRITICAL, value); }
      }
      [DisplayName("Canopy opened")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool CanopyCritical {
        get { return GET(Notify.CANOPYCRITICAL); }
        set { SET(Notify.CANOPYCRITICAL, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Engine failure")]
      public bool EngineFailure {
        get { return GET(Notify.ENGINEFAILURE); }
        set { SET(Notify.ENGINEFAILURE, value); }
      }
      [DisplayName("Low fuel")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool LowFuel {
        get { return GET(Notify.LOWFUEL); }
        set { SET(Notify.LOWFUEL, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Low battery")]
      public bool LowBattery {
        get { return GET(Notify.LOWBATTERY); }
        set { SET(Notify.LOWBATTERY, value); }
      }
      [DisplayName("Task started")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool TaskStarted {
        get { return GET(Notify.TASKSTARTED); }
        set { SET(Notify.TASKSTARTED, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Inside zone")]
      public bool InsideZone {
        get { return GET(Notify.INSIDEZONE); }
        set { SET(Notify.INSIDEZONE, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Outside zone")]
      public bool OutsideZone {
        get { return GET(Notify.OUTSIDEZONE); }
        set { SET(Notify.OUTSIDEZONE, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Changing to next point")]
      public bool NextPoint {
        get { return GET(Notify.NEXTPOINT); }
        set { SET(Notify.NEXTPOINT, value); }
      }
      [DisplayName("Final glide established")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool FinalGlideEstablished {
        get { return GET(Notify.FINALGLIDEESTABLISHED); }
        set { SET(Notify.FINALGLIDEESTABLISHED, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Two minutes")]
      public bool TwoMinutes {
        get { return GET(Notify.TWOMINUTES); }
        set { SET(Notify.TWOMINUTES, value); }
      }
      [DisplayName("Time alarm 1")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool TimeAlarm1 {
        get { return GET(Notify.TIMEALARM1); }
        set { SET(Notify.TIMEALARM1, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Time alarm 2")]
      public bool TimeAlarm2 {
        get { return GET(Notify.TIMEALARM2); }
        set { SET(Notify.TIMEALARM2, value); }
      }
      [DisplayName("Time alarm 3")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool TimeAlarm3 {
        get { return GET(Notify.TIMEALARM3); }
        set { SET(Notify.TIMEALARM3, value); }
      }
      [DisplayName("Event pressed")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool EventMarked {
        get { return GET(Notify.EVENTMARKED); }
        set { SET(Notify.EVENTMARKED, value); }
      }
      [DisplayName("No response from vario unit")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool NoResponseFromAu {
        get { return GET(Notify.NORESPONSEFROMAU); }
        set { SET(Notify.NORESPONSEFROMAU, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Finish altitude")]
      public bool FinishAlt {
        get { return GET(Notify.FINISHALT); }
        set { SET(Notify.FINISHALT, value); }
      }
    }
    #endregion
    #region CustomAlarmNotify
    /// <summary>
    /// Per-message alarm switches, laid out like CustomVoiceNotify with the same 75 slots and the
    /// same Notify mapping, but with a different set of named properties. WarningDistance,
    /// TaskArmed and WifiConnected appear only here, and Stall appears only in the voice class.
    /// </summary>
    [Serializable()]
    public class CustomAlarmNotify {
      /// <summary>
      /// Sized by the same N_NOTIFY as the voice array. Init clears every slot here to false, while
      /// every voice slot starts true.
      /// </summary>
      public bool[] arr = new bool[N_NOTIFY];

      public bool this[int i] {
        get { bool r = arr[i]; return r; }
        set { arr[i] = value; }
      }

      public override string ToString() {
        return "";
      }
      /// <summary>
      /// Same slot arithmetic as the voice class; WARNINGDISTANCE is the seventy-fourth member and
      /// so slot 73.
      /// </summary>
      private bool GET(SoundSettings.Notify n) {
        bool r = arr[(int)n - NOTIFY_FIRSTITEM]; return r;
      }
      private void SET(SoundSettings.Notify n, bool b) { arr[(int)n - NOTIFY_FIRSTITEM] = b; }

      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Approaching to airspace")]
      public bool ApproachingToAs {
        get { return GET(Notify.APPROACHINGTOAS); }
        set { SET(Notify.APPROACHINGTOAS, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Airspace collision")]
      public bool AsCollision {
        get { return GET(Notify.ASCOLLISION); }
        set { SET(Notify.ASCOLLISION, value); }
      }

      [DisplayName("Warning altitude")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool WarningAltitude {
        get { return GET(Notify.WARNINGALTITUDE); }
        set { SET(Notify.WARNINGALTITUDE, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Warning waypoint distance")]
      public bool WarningDistance {
        get { return GET(Notify.WARNINGDISTANCE); }
        set { SET(Notify.WARNINGDISTANCE, value); }
      }
      [DisplayName("Flarm traffic")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool FlarmTraffic {
        get { return GET(Notify.FLARMTRAFFIC); }
        set { SET(Notify.FLARMTRAFFIC, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Flarm collision")]
      public bool FlarmCollision {
        get { return GET(Notify.FLARMCOLLISION); }
        set { SET(Notify.FLARMCOLLISION, value); }
      }
      [DisplayName("Flarm obstacle")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool FlarmObstacle {
        get { return GET(Notify.FLARMOBSTACLE); }
        set { SET(Notify.FLARMOBSTACLE, value); }
      }
      [DisplayName("Flarm alert zone")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool FlarmAlertZone {
        get { return GET(Notify.FLARMALERTZONE); }
        set { SET(Notify.FLARMALERTZONE, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Overspeed")]
      public bool Overspoed {
        get { return GET(Notify.OVERSPEED); }
        set { SET(Notify.OVERSPEED, value); }
      }

      [DisplayName("Check landing gear")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool CheckLandingGear {
        get { return GET(Notify.CHECKLANDINGGEAR); }
        set { SET(Notify.CHECKLANDINGGEAR, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Check gear")]
      public bool CheckGear {
        get { return GET(Notify.CHECKGEAR); }
        set { SET(Notify.CHECKGEAR, value); }
      }
      [DisplayName("Airbrakes unlocked")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool AirBrakesUnlocked {
        get { return GET(Notify.AIRBRAKESUNLOCKED); }
        set { SET(Notify.AIRBRAKESUNLOCKED, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Airbrakes unlocked (critical)")]
      public bool AirBrakesCritical {
        get { return GET(Notify.AIRBRAKESCRITICAL); }
        set { SET(Notify.AIRBRAKESCRITICAL, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Canopy opened")]
      public bool CanopyCritical {
        get { return GET(Notify.CANOPYCRITICAL); }
        set { SET(Notify.CANOPYCRITICAL, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Engine failure")]
      public bool EngineFailure {
        get { return GET(Notify.ENGINEFAILURE); }
        set { SET(Notify.ENGINEFAILURE, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Low fuel")]
      public bool LowFuel {
        get { return GET(Notify.LOWFUEL); }
        set { SET(Notify.LOWFUEL, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Low battery")]
      public bool LowBattery {
        get { return GET(Notify.LOWBATTERY); }
        set { SET(Notify.LOWBATTERY, value); }
      }
      /// <summary>
      /// CHECKFREEZING is slot 34. Like BallastDump below, this property exists only in the alarm
      /// class.
      /// </summary>
      [DisplayName("Freezing temperature")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool CheckFreezing {
        get { return GET(Notify.CHECKFREEZING); }
        set { SET(Notify.CHECKFREEZING, value); }
      }
      [DisplayName("Water dump")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool BallastDump {
        get { return GET(Notify.BALLASTDUMP); }
        set { SET(Notify.BALLASTDUMP, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Optimization restart")]
      public bool OptRestart {
        get { return GET(Notify.OPTRESTART); }
        set { SET(Notify.OPTRESTART, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Start gate open")]
      public bool TaskGateOpen {
        get { return GET(Notify.TASKGATEOPEN); }
        set { SET(Notify.TASKGATEOPEN, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Below start altitude")]
      public bool TaskBelowAlt {
        get { return GET(Notify.TASKBELOWALT); }
        set { SET(Notify.TASKBELOWALT, value); }
      }
      [DisplayName("Task armed")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool TaskArmed {
        get { return GET(Notify.TASKARMED); }
        set { SET(Notify.TASKARMED, value); }
      }
      [DisplayName("Task started")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool TaskStarted {
        get { return GET(Notify.TASKSTARTED); }
        set { SET(Notify.TASKSTARTED, value); }
      }
      [DisplayName("Inside zone")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool InsideZone {
        get { return GET(Notify.INSIDEZONE); }
        set { SET(Notify.INSIDEZONE, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Outside zone")]
      public bool OutsideZone {
        get { return GET(Notify.OUTSIDEZONE); }
        set { SET(Notify.OUTSIDEZONE, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Changing to next point")]
      public bool NextPoint {
        get { return GET(Notify.NEXTPOINT); }
        set { SET(Notify.NEXTPOINT, value); }
      }
      [DisplayName("Final glide established")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool FinalGlideEstablished {
        get { return GET(Notify.FINALGLIDEESTABLISHED); }
        set { SET(Notify.FINALGLIDEESTABLISHED, value); }
      }
      [DisplayName("Two minutes")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool TwoMinutes {
        get { return GET(Notify.TWOMINUTES); }
        set { SET(Notify.TWOMINUTES, value); }
      }
      [DisplayName("Finish altitude")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool FinishAlt {
        get { return GET(Notify.FINISHALT); }
        set { SET(Notify.FINISHALT, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Time alarm 1")]
      public bool TimeAlarm1 {
        get { return GET(Notify.TIMEALARM1); }
        set { SET(Notify.TIMEALARM1, value); }
      }
      [DisplayName("Time alarm 2")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool TimeAlarm2 {
        get { return GET(Notify.TIMEALARM2); }
        set { SET(Notify.TIMEALARM2, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Time alarm 3")]
      public bool TimeAlarm3 {
        get { return GET(Notify.TIMEALARM3); }
        set { SET(Notify.TIMEALARM3, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Event pressed")]
      public bool EventMarked {
        get { return GET(Notify.EVENTMARKED); }
        set { SET(Notify.EVENTMARKED, value); }
      }
      [DisplayName("No response from vario unit")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool NoResponseFromAu {
        get { return GET(Notify.NORESPONSEFROMAU); }
        set { SET(Notify.NORESPONSEFROMAU, value); }
      }
      /// <summary>
      /// FLARM_TASK_FAILED is slot 45. Its neighbour FLARM_TASK_SENT has a slot but no property in
      /// either class.
      /// </summary>
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Task sending to FLARM failed")]
      public bool FlarmTaskFailed {
        get { return GET(Notify.FLARM_TASK_FAILED); }
        set { SET(Notify.FLARM_TASK_FAILED, value); }
      }
      [TypeConverter(typeof(OnOffConverter))]
      [DisplayName("Hardware error (PMU)")]
      public bool PMUHwError {
        get { return GET(Notify.PMUHWERROR); }
        set { SET(Notify.PMUHWERROR, value); }
      }
      [DisplayName("Wi-Fi connected")]
      [TypeConverter(typeof(OnOffConverter))]
      public bool WifiConnected {
        get { return GET(Notify.WIFICONNECTED); }
        set { SET(Notify.WIFICONNECTED, value); }
      }
    }
    #endregion

    /// <summary>
    /// Base value of the Notify enum and value of its last member. Subtracting NOTIFY_FIRSTITEM
    /// turns a member into an array slot.
    /// </summary>
    const int NOTIFY_FIRSTITEM = 135168;
    const int NOTIFY_LASTITEM = 135242;

    /// <summary>
    /// Slot count, equal to NOTIFY_LASTITEM - NOTIFY_FIRSTITEM + 1 = 135242 - 135168 + 1 = 75. It
    /// is not computed from the other two, so adding a Notify member means changing all three.
    /// </summary>
    const int N_NOTIFY = 75;

    /// <summary>
    /// The mode enums are held as raw ints so Load can pass the fields to ReadInt by reference and
    /// Save can pass them to WriteInt. The properties only cast, with no range check.
    /// </summary>
    private int audio;
    [DisplayName("Vario audio mode")]
    [Category("Audio")]
    public AudioVarioMode Audio { get { return (AudioVarioMode)audio; } set { audio = (int)value; } }
    private int audioSc;
    [DisplayName("SC audio mode")]
    [Category("Audio")]
    public AudioSCMode AudioSc { get { return (AudioSCMode)audioSc; } set { audioSc = (int)value; } }
    private int scAudio;
    [DisplayName("SC volume")]
    [Category("Audio")]
    public AudioSCVol ScAudio { get { return (AudioSCVol)scAudio; } set { scAudio = (int)value; } }
    /// <summary>
    /// Holds the distance in Hz below the centre frequency, not the frequency itself. The getter
    /// subtracts it from audioFc, and the setter keeps the result between 50 Hz and the centre.
    /// With audioFc 500, setting 300 stores 200 and reads back 300; setting 20 stores min(480, 450)
    /// = 450 and reads 50; setting 700 stores 0 and reads 500.
    /// </summary>
    private int audioFn;
    [DisplayName("FREQ at -100% [Hz]")]
    [Category("Audio")]
    public int AudioFn {
      get { return audioFc - audioFn; }
      set { audioFn = Math.Min(Math.Max(0, audioFc - value), audioFc - 50); }
    }

    /// <summary>
    /// Centre frequency, clamped to 200..2000. Because both ends are stored as offsets, changing
    /// the centre moves both ends by the same amount. RefreshProperties.All makes a property grid
    /// reload every property, so the shifted ends are shown.
    /// </summary>
    private int audioFc;
    [DisplayName("FREQ at 0% [Hz]")]
    [Category("Audio")]
    [RefreshProperties(RefreshProperties.All)]
    public int AudioFc {
      get { return audioFc; }
      set { audioFc = Math.Min(Math.Max(value, 200), 2000); }
    }
    /// <summary>
    /// Offset above the centre. The setter keeps the resulting frequency between audioFc and 5000
    /// Hz. With audioFc 500, setting 1000 stores 500; setting 6000 stores min(5500, 4500) = 4500
    /// and reads 5000; setting 300 stores 0 and reads 500.
    /// </summary>
    private int audioFp;
    [DisplayName("FREQ at 100% [Hz]")]
    [Category("Audio")]
    public int AudioFp {
      get { return audioFc + audioFp; }
      set { audioFp = Math.Min(Math.Max(0, value - audioFc), 5000 - audioFc); }
    }

    /// <summary>
    /// Both voice values are clamped to 0..100 by their setters; 150 becomes 100 and -5 becomes 0.
    /// </summary>
    private int voiceVol;
    [Category("Voice")]
    [DisplayName("Volume [%]")]
    public int VoiceVol {
      get { return voiceVol; }
      set { voiceVol = Math.Min(Math.Max(0, value), 100); }
    }
    private int voiceMix;
    [Category("Voice")]
    [DisplayName("Mixer [%]")]
    public int VoiceMix {
      get { return voiceMix; }
      set { voiceMix = Math.Min(Math.Max(0, value), 100); }
    }
    /// <summary>
    /// Created per instance, so each SoundSettings owns its own switches. The Voice setter replaces
    /// the whole object, and Save then writes the new object's array.
    /// </summary>
    public CustomVoiceNotify voice = new CustomVoiceNotify();
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Category("Voice")]
    [DisplayName("Messages")]
    public CustomVoiceNotify Voice {
      get { return voice; }
      set { voice = value; }
    }

    /// <summary>
    /// The alarm tone is kept as a pair, 200 Hz below and 200 Hz above the requested frequency,
    /// after the setter clamps the request to 500..3000. Setting 1000 stores 800 and 1200 and reads
    /// back 1000; setting 4000 stores 2800 and 3200. The getter uses alarmF1 alone, so after Init
    /// writes 2400 and 2000 directly, AlarmF reads 2600.
    /// </summary>
    private int alarmF1;
    private int alarmF2;
    [DisplayName("Frequency [Hz]")]
    [Category("Alarms")]
    public int AlarmF {
      get { return alarmF1 + 200; }
      set {
        int f = Math.Min(Math.Max(500, value), 3000);
        alarmF1 = f - 200;
        alarmF2 = f + 200;
      }
    }

    /// <summary>
    /// Clamped to 2..30, so 1 becomes 2 and 50 becomes 30.
    /// </summary>
    private int alarmCnt;
    [DisplayName("Periods")]
    [Category("Alarms")]
    public int AlarmCnt {
      get { return alarmCnt; }
      set { alarmCnt = Math.Max(2, Math.Min(30, value)); }
    }
    /// <summary>
    /// Private, unlike voice; Save reaches its array through the Alarm property.
    /// </summary>
    CustomAlarmNotify alarm = new CustomAlarmNotify();
    [DisplayName("Messages")]
    [Category("Alarms")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public CustomAlarmNotify Alarm {
      get { return alarm; }
      set { alarm = value; }
    }
    /// <summary>
    /// These four values have no property, so a property grid does not show them. Only Init and
    /// Load set them, and Save writes them.
    /// </summary>
    private int beepVol;
    private int varioVol;
    private int alarmT1;
    private int alarmT2;

    /// <summary>
    /// Fills every default through Init before setting Text. A later Load overwrites only the
    /// fields whose elements it finds.
    /// </summary>
    public SoundSettings() {
      Init();
      Text = "Sound";
    }


    /// <summary>
    /// Resets every field to its default, turns every voice message on and turns every alarm
    /// message off.
    /// </summary>
    public override void Init() {
      Audio = AudioVarioMode.LinearPos;
      audioSc = (int)AudioSCMode.SC2;
      // AudioFc must come before AudioFn and AudioFp, because their setters compute offsets from
      // audioFc. With centre 500, AudioFn 300 stores 200 and AudioFp 1000 stores 500; setting them
      // first would measure against whatever centre was there before.
      AudioFc = 500;
      AudioFn = 300;
      AudioFp = 1000;
      scAudio = (int)AudioSCVol.High;
      VoiceMix = 50;
      VoiceVol = 100;
      // The remaining values here have no clamping setter and go straight into their fields;
      // AlarmCnt is the exception and passes through its 2..30 range.
      beepVol = 10;
      varioVol = 10;
      alarmF1 = 2400;
      alarmF2 = 2000;
      alarmT1 = 200;
      alarmT2 = 200;
      AlarmCnt = 5;
      // Covers all 75 slots, including those with no named property.
      for (var i = 0; i < N_NOTIFY; i++) {
        Voice[i] = true;
        Alarm[i] = false;
      }
    }

    /// <summary>
    /// Reads the child elements of the node the navigator is on, matching them by local name in any
    /// order. Init is not called, so any field whose element is absent keeps its current value. The
    /// navigator itself is moved and ends on the last child, not on the node it was passed at.
    /// </summary>
    public override bool Load(XPathNavigator e) {
      // Cleared first so elements kept by an earlier Load do not carry over into this one. This
      // happens even when the method then returns false.
      OtherChilds.Clear();
      // A node with no children returns false and leaves every setting as it was.
      if (!e.HasChildren) return false;

      e.MoveToFirstChild();
      do {
        switch (e.LocalName) {
          // Each case passes the backing field by reference to ReadInt, so the property setters
          // and their ranges play no part. freqneg and freqpos are offsets from the centre, in the
          // same form Save writes them.
          case "scaudio":
            ReadInt(e, ref scAudio);
            break;
          case "audio":
            ReadInt(e, ref audio);
            break;
          case "audiosc":
            ReadInt(e, ref audioSc);
            break;
          case "freqneg":
            ReadInt(e, ref audioFn);
            break;
          case "freqzero":
            ReadInt(e, ref audioFc);
            break;
          case "freqpos":
            ReadInt(e, ref audioFp);
            break;

          case "voicevol":
            ReadInt(e, ref voiceVol);
            break;
          case "voicemix":
            ReadInt(e, ref voiceMix);
            break;
          // Each character sets one slot in Notify order: '0' clears it and any other character
          // sets it. Only the first min(75, length) characters are used, so "101" sets slots 0 and
          // 2, clears slot 1 and leaves slots 3 to 74 unchanged. An empty string changes nothing,
          // and characters past the seventy-fifth are ignored.
          case "voicemsg": {
              string r = e.Value;
              int ml = Math.Min(N_NOTIFY, r.Length);
              for (var i = 0; i < ml; i++)
                Voice[i] = r[i] == '0' ? false : true;
            }                   // Voice messages
            break;

          case "beepvol":
            ReadInt(e, ref beepVol);
            break;
          case "variovol":
            ReadInt(e, ref varioVol);
            break;
          case "alarmf1":
            ReadInt(e, ref alarmF1);
            break;
          case "alarmf2":
            ReadInt(e, ref alarmF2);
            break;
          case "alarmt1":
            ReadInt(e, ref alarmT1);
            break;
          case "alarmt2":
            ReadInt(e, ref alarmT2);
            break;
          case "alarmcnt":
            ReadInt(e, ref alarmCnt);
            break;
          // Same per-character rule as voicemsg, applied to the alarm slots.
          case "alarmmsg": {
              string r = e.Value;
              int ml = Math.Min(N_NOTIFY, r.Length);
              for (var i = 0; i < ml; i++)
                Alarm[i] = r[i] == '0' ? false : true;
            } // Alarm messages
            break;

          // Unrecognised elements are cloned because MoveToNext moves this navigator on; the clone
          // keeps pointing at the element.
          default:      // Others
            OtherChilds.Add(e.Clone());
            break;
        }

      }
      while (e.MoveToNext());

      // Returns true once the children have been walked, whether or not any known element was
      // among them.
      return true;
    }
    /// <summary>
    /// Writes a "sound" element holding the 17 elements Load recognises, in a fixed order. The
    /// values come from the fields, so the saved frequencies are the stored offsets and the raw
    /// alarm pair, not the values the properties show.
    /// </summary>
    public override void Save(XmlWriter e) {
      e.WriteStartElement("sound");

      WriteInt(e, "scaudio", scAudio);
      WriteInt(e, "audio", audio);
      WriteInt(e, "audiosc", audioSc);
      // freqneg and freqpos are offsets from freqzero; after Init they are 200, 500 and 500.
      WriteInt(e, "freqneg", audioFn);
      WriteInt(e, "freqzero", AudioFc);
      WriteInt(e, "freqpos", audioFp);

      WriteInt(e, "voicevol", VoiceVol);
      WriteInt(e, "voicemix", VoiceMix);

      // These four fields are written back each time, although only Init and Load ever set them.
      WriteInt(e, "beepvol", beepVol);
      WriteInt(e, "variovol", varioVol);
      WriteInt(e, "alarmf1", alarmF1);
      WriteInt(e, "alarmf2", alarmF2);
      WriteInt(e, "alarmt1", alarmT1);
      WriteInt(e, "alarmt2", alarmT2);
      WriteInt(e, "alarmcnt", AlarmCnt);


      // Both arrays are passed whole, all 75 slots. Load reads the matching element back one
      // character per slot, by position.
      WriteBoolArray(e, "voicemsg", Voice.arr);
      WriteBoolArray(e, "alarmmsg", Alarm.arr);

      // Whatever SaveOthers writes lands inside the sound element, after the known elements and
      // before the end tag.
      SaveOthers(e);
      e.WriteEndElement();
    }
    /// <summary>
    /// Members number upward from NOTIFY_FIRSTITEM with no gaps, so each member's offset from the
    /// base is its slot in both arrays and its character position in voicemsg and alarmmsg.
    /// Inserting or reordering members shifts every later slot and changes how saved strings are
    /// read. Adding a member also means raising NOTIFY_LASTITEM and N_NOTIFY.
    /// </summary>
    private enum Notify {
      /// <summary>
      /// _FIRSTITEM and SELECTPILOT share the base value, so SELECTPILOT is slot 0.
      /// </summary>
      _FIRSTITEM = NOTIFY_FIRSTITEM,
      SELECTPILOT = _FIRSTITEM,
      SETELEVATION,
      APROACHINGTOFINALGLIDE,
      FINALGLIDEESTABLISHED,
      TWOMINUTES,
      APPROACHINGTOAS,
      WARNINGALTITUDE,
      TASKSTARTED,
      INSIDEZONE,
      OUTSIDEZONE,
      NORESPONSEFROMAU,
      LOWBATTERY,
      GPSBAD,
      CHECKLANDINGGEAR,
      CHECKGEAR,
      STALL,
      /// <summary>
      /// Like many members, NOGPS has no named property in either class, but it still owns a slot
      /// that Init, Load and Save handle.
      /// </summary>
      NOGPS,
      LOGGEREND,
      LOGGERSECURITY,
      LOWSECBAT,
      ANALOGVERCONFLICT,
      FLARMON,
      FLARMOFF,
      FLARMTRAFFIC,
      FLARMERROR,
      EVENTMARKED,
      NEWTARGET,
      NEWVERSION,
      NEXTPOINT,
      FLARMCOLLISION,
      FLARMOBSTACLE,
      LASTNMEASETTO,
      TASKGATEOPEN,
      TASKBELOWALT,
      CHECKFREEZING,
      LOGGERCANFINISH,
      ASCOLLISION,
      TIMEALARM1,
      TIMEALARM2,
      TIMEALARM3,
      DISKSPACE,
      AIRBRAKESUNLOCKED,
      AIRBRAKESCRITICAL,
      PMUHWERROR,
      FLARM_TASK_SENT,
      FLARM_TASK_FAILED,
      OPTRESTART,
      NANDFLASHERROR,
      V5_BLOCKED,
      MINVOLTAGE,
      MAXVOLTAGE,
      ENGTEMPHIGH,
      CTRTEMPHIGH,
      WIFICONNECTED,
      TASKARMED,
      BALLASTDUMP,
      FLAPSPOSITIONCHANGE,
      CANOPYCRITICAL,
      ENGINEFAILURE,
      LOWFUEL,
      /// <summary>
      /// OVERSPEED is slot 60; both classes bind a property named Overspoed to it.
      /// </summary>
      OVERSPEED,
      FINISHALT,
      FREQSET,
      ENUMERATING_DEVICES,
      RADIOWARNINGS,
      TRANSPONDERWARNINGS,
      NANO_TASK_SENT,
      NANO_TASK_FAILED,
      BTREMOTE_LOWBATT,
      DOWNLOADINGFW,
      FLARMALERTZONE,
      AUXPOWER,
      AVGVARIO_CALLOUT,
      WARNINGDISTANCE,
      RADARALIAS,
      /// <summary>
      /// _LASTITEM aliases RADARALIAS at 135242, equal to NOTIFY_LASTITEM, so slot 74 is the last
      /// of the 75.
      /// </summary>
      _LASTITEM = RADARALIAS,
    }
  }
}
