public partial class MilleRRS : RRS
{
}
