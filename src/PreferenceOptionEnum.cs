namespace Talrofen.Bvets.SanYingControllerInterface
{
    /// <summary>
    /// The numbers in the comments are one higher than the actual values, which start at 0. The
    /// default, FixedMaxMinNotchesAllocExceed, is 0.
    /// </summary>
    public enum PreferenceOptionEnum
    {
        FixedMaxMinNotchesAllocExceed,  // 1: Fixed Maximum and Minimum Notches, Allocation of Notches with Number over 8
        FixedMaxMinNotchesAlloc,  // 2: Fixed Maximum and Minimum Notches, Allocation of Notches with Number under 8
        FixedMaxNotchesAllocExceed,  // 3. Fixed Maximum Notches, Allocation of Notches with Number over 8
        FixedMaxNotchesAlloc,  // 4: Fixed Maximum Notches, Allocation of Notches with Number under 8
        NoFixedNotch,  // 5: No Fixed Notch
    }
}
