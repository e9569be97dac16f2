using System.Windows;


namespace BradaRex.Mathematical.SpaceModels
{
    /// <summary>
    /// Linear propotion to double value between Space and Value.
    /// </summary>
    public class LinearSpaceModel : SpaceModel
    {
        /// <summary>
        /// Default initiation.
        /// </summary>
        public LinearSpaceModel()
        {
        }

        /// <summary>
        /// Initiation with give Minimum and Maximum value.
        /// </summary>
        /// <param name="mininum">the Minimum value.</param>
        /// <param name="maxinum">The Maximum value.</param>
        public LinearSpaceModel( double mininum, double maxinum )
            : base( mininum, maxinum ) { }

        /// <summary>
        /// Initiation with give Minimum and Maximum value as decimal.
        /// </summary>
        /// <param name="mininum">the Minimum value.</param>
        /// <param name="maxinum">The Maximum value.</param>
        public LinearSpaceModel( decimal mininum, decimal maxinum )
            : base( (double)mininum, (double)maxinum ) { }

        /// <summary>
        /// The range of Value. Maximum - Minimum.
        /// </summary>
        public override double SpaceRange
        {
            // Becomes zero when Maximum equals Minimum, and then both conversions below divide by
            // zero.
            get { return Maximum - Minimum; }
        }

        /// <summary>
        /// Get value in space with give value and space.
        /// </summary>
        /// <param name="value">The value between Maximum and Minimum.</param>
        /// <param name="range">The specific Space value to be input.</param>
        /// <returns></returns>
        public override double GetValueInSpace( double value, double range )
        {
            // Maps Minimum..Maximum onto 0..range; with 0..50 and range 200, a value of 10 gives
            // 40.
            return range / SpaceRange * ( value - Minimum );
        }

        /// <summary>
        /// Calculate Value with give Space value in Space model.
        /// </summary>
        /// <param name="space">The specific Space value to be input.</param>
        /// <returns>The value between Maximum and Minimum.</returns>
        public override double AskValueBySpace( double space, double range )
        {
            // Inverse of GetValueInSpace; with 0..50 and range 200, a space of 40 gives 10.
            return SpaceRange / range * space + Minimum;
        }
    }
}
