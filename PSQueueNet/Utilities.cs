/*
 * Holds the measurement kinds a control's MeasurementType takes; driver XML names them
 * case-insensitively.
 */
namespace PSQueueNet
{
    internal static class Utilities
    {
        /// <summary>What a control's value measures.</summary>
        internal enum MeasurementTypes
        {
            None, Length, Area, Volume, Time, Velocity, Acceleration, Angle, Weight, Percentage,
            Resolution, Celsius, Fahrenheit
        }
    }
}
