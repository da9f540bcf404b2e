namespace Talrofen.Bvets.SanYingControllerInterface
{
    /// <summary>
    /// A notch of the controller and the handle codes that select it, from LowerBound up to but
    /// not including UpperBound.
    /// </summary>
    public class NotchDefinition
    {
        /// <summary>
        /// Create a notch definition.
        /// </summary>
        /// <param name="notch">The notch.</param>
        /// <param name="lowerBound">The lowest handle code of the notch.</param>
        /// <param name="upperBound">The handle code just above the notch.</param>
        public NotchDefinition(int notch, int lowerBound, int upperBound)
        {
            Notch = notch;
            LowerBound = lowerBound;
            UpperBound = upperBound;
        }

        /// <summary>
        /// The notch.
        /// </summary>
        public int Notch { get; private set; }

        /// <summary>
        /// The lowest handle code of the notch.
        /// </summary>
        public int LowerBound { get; private set; }

        /// <summary>
        /// The handle code just above the notch.
        /// </summary>
        public int UpperBound { get; private set; }
    }
}
