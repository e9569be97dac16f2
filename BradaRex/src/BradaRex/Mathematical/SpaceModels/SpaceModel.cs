using System;

namespace BradaRex.Mathematical.SpaceModels
{
	public abstract class SpaceModel
	{
		private double _maximum;
		private double _minimum;

		/// <summary>
		/// Get space range.
		/// </summary>
		/// <remarks>
		/// <para>Show the number of space in space model.</para>
		/// </remarks>
		public abstract double SpaceRange { get; }
		
		/// <summary>
		/// Get a translated value in space.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="range">Range of value.</param>
		/// <returns>Translated value in space.</returns>
		/// <remarks>
		/// <para>
		/// To translate in a space model:<br />
		/// translate((value - minimum) / (maximum - minimum) * range)
		/// </para>
		/// </remarks>
		public abstract double GetValueInSpace(double value, double range);
		
		/// <summary>
		/// Ask a oigial value by a space.
		/// </summary>
		/// <param name="value">Value in space.</param>
		/// <param name="range">Max range.</param>
		/// <returns>Origial space.</returns>
		public abstract double AskValueBySpace(double space, double range);

		/// <summary>
		/// Get or set upper limit of the original space.
		/// </summary>
		public double Maximum {
			get {
				return this._maximum;
			}
			set {
				if (value < this._minimum) {
					throw new ArgumentOutOfRangeException("Maximum must greater than Minimum.");
				}
				this._maximum = value;
			}
		}
		
		/// <summary>
		/// Get or set lower limit of the original space.
		/// </summary>
		public double Minimum {
			get {
				return this._minimum;
			}
			set {
				if (value > this._maximum) {
					throw new ArgumentOutOfRangeException("Minimum must lesser than Maximum.");
				}
				this._minimum = value;
			}
		}
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public SpaceModel() : this(0, 1)
		{
		}
		
		/// <summary>
		/// Constructor with initial value.
		/// </summary>
		/// <param name="minimum">Lower limit.</param>
		/// <param name="maximum">Upper limit.</param>
		public SpaceModel(double minimum, double maximum)
		{
			// The bounds start at 0, so a range above 0 needs Maximum first and one below needs
			// Minimum first.
			if (maximum >= this._minimum) {
				this.Maximum = maximum;
				this.Minimum = minimum;
			} else {
				this.Minimum = minimum;
				this.Maximum = maximum;
			}
		}
		
		/// <summary>
		/// Range of origial space.
		/// </summary>
		protected double Range {
			get {
				return this.Maximum - this.Minimum;
			}
		}
		
		public virtual double GetValueInSpace(double value)
		{
			return this.GetValueInSpace(value, this.Range);
		}
		
		/// <summary>
		/// Ask a oigial value by a space.
		/// </summary>
		/// <param name="value">Value in space.</param>
		/// <returns>Origial space.</returns>
		public virtual double AskValueBySpace(double value)
		{
			return this.AskValueBySpace(value, this.Range);
		}
	}
}
