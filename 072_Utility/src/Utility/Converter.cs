namespace Utility.Converter
{
    /// <summary>Length units; Content is the hundredth of an inch of the printing margins.</summary>
    public enum UnitTypes { mm, inch, Content, Millimeters = mm }

    /// <summary>A length in a unit, convertible to another.</summary>
    public class Unit
    {
        public double Value { get; }
        public UnitTypes Type { get; }

        public Unit(double value, UnitTypes type)
        {
            Value = value;
            Type = type;
        }

        private static double MillimetersPer(UnitTypes t) => t == UnitTypes.inch ? 25.4 : t == UnitTypes.Content ? 0.254 : 1.0;

        public Unit To(UnitTypes type) => new Unit(Value * MillimetersPer(Type) / MillimetersPer(type), type);
    }
}
