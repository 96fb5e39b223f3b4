/*
 * Stores a travel distance in the unit it was given, along with an optional travel time, and
 * converts the distance to meters or kilometers when it is read. The Set methods record the value
 * and the unit together and return the same instance for chaining. The static factories build each
 * instance through those Set methods.
 */
using System;

namespace QuaraNo.Common.Geocode
{
    public class TravelIndication
    {
        public decimal? DistanceByUnit { get; protected set; }
        public DistanceUnit? Unit { get; protected set; }

        /// <summary>
        /// Unlike the distance, this has a public setter, so it can change without touching the
        /// distance or its unit.
        /// </summary>
        public float? TimeToDestination { get; set; }

        public virtual TravelIndication SetValueAsMeter(decimal meters)
        {
            this.DistanceByUnit = meters;
            this.Unit = DistanceUnit.Meters;
            return this;
        }

        public virtual TravelIndication SetValueAsKilometer(decimal kilometers)
        {
            this.DistanceByUnit = kilometers;
            this.Unit = DistanceUnit.Kilometers;
            return this;
        }


        /// <summary>
        /// A null distance yields null whatever the unit. A distance with a null unit falls to the
        /// default arm and throws. Example: 2.5 kilometers gives 2.5 * 1000 = 2500 meters.
        /// </summary>
        public virtual decimal? GetValueAsMeter()
        {
            return this.DistanceByUnit.HasValue
                ? this.Unit switch
                  {
                      DistanceUnit.Kilometers => this.DistanceByUnit.Value * 1000m,
                      DistanceUnit.Meters     => this.DistanceByUnit.Value,
                      _                       => throw new NotImplementedException($"Unknown unit: {this.Unit}")
                  }
                : null;
        }

        /// <summary>
        /// Meters are divided by 1000 in decimal arithmetic, so 1500 meters gives exactly 1.5
        /// kilometers.
        /// </summary>
        public virtual decimal? GetValueAsKilometer()
        {
            return this.DistanceByUnit.HasValue
                ? this.Unit switch
                  {
                      DistanceUnit.Kilometers => this.DistanceByUnit.Value,
                      DistanceUnit.Meters     => this.DistanceByUnit.Value / 1000m,
                      _                       => throw new NotImplementedException($"Unknown unit: {this.Unit}")
                  }
                : null;
        }

        public static TravelIndication FromKilometer(decimal kilometers)
        {
            return new TravelIndication().SetValueAsKilometer(kilometers);
        }

        public static TravelIndication FromMeter(decimal meters)
        {
            return new TravelIndication().SetValueAsMeter(meters);
        }

        /// <summary>
        /// The initializer sets the travel time first, then the chained setter stores the distance
        /// and its unit; the time unit is not fixed here.
        /// </summary>
        public static TravelIndication FromKilometer(decimal kilometers, float? travelTime)
        {
            return new TravelIndication()
                   {
                       TimeToDestination = travelTime,
                   }
                  .SetValueAsKilometer(kilometers);
        }

        public static TravelIndication FromMeter(decimal meters, float? travelTime)
        {
            return new TravelIndication()
                   {
                       TimeToDestination = travelTime,
                   }
                  .SetValueAsMeter(meters);
        }
    }
}
