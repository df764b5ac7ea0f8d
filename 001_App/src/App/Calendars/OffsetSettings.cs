/*
 * Stores one integer day offset along with the base settings, defaulting to 1, and reads and
 * writes it after the base fields.
 */
namespace App.Calendars;

public class OffsetSettings : Crypto.AppSettings
{
    private int dayOffset;

    public int DayOffset
    {
        get
        {
            return dayOffset;
        }
        set
        {
            dayOffset = value;
        }
    }

    public OffsetSettings()
    {
        base.version = 2;
    }

    public override void ResetDefaults()
    {
        base.ResetDefaults();
        DayOffset = 1;
    }

    protected override void ReadFrom(Framework.StreamSource source)
    {
        base.ReadFrom(source);
        // This read must stay after the base read so it matches the order in which WriteTo appends
        // the field.
        DayOffset = source.ReadInt32();
    }

    protected override void WriteTo(Framework.SettingsSnapshot snapshot)
    {
        base.WriteTo(snapshot);
        Framework.SettingsSnapshot.Append(snapshot, DayOffset);
    }
}
