/*
 * Static helpers that build Pair and MutablePair instances, so both type arguments are inferred
 * from the values passed in.
 */
namespace ValleRia.Utils
{
    public static class Pair
	{
		public static Pair<T1, T2> Create<T1, T2>(T1 _first, T2 _second)
		{
            return new Pair<T1, T2>(_first, _second);
        }

        public static MutablePair<T1, T2> CreateMutable<T1, T2>(T1 _first, T2 _second)
        {
            return new MutablePair<T1, T2>(_first, _second);
        }
    }

}
