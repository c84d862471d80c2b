/*
 * A random-use filter that passes every check: CheckPass returns true for any index, OddsAtIndex
 * reports 1 for any index, and Serialize gives "1.0", a single odds entry in the form
 * RandomUseFilter writes.
 */
namespace ZENLALIA.Perks
{
    public class AlwaysTrueRandomUseFilter : IRandomUseFilter
    {
        public AlwaysTrueRandomUseFilter()
        {

        }

        public bool CheckPass(int _index)
        {
            return true;
        }

        public bool CheckPass()
        {
            return CheckPass(0);
        }

        public float OddsAtIndex(int _index)
        {
            return 1;
        }

        public string Serialize()
        {
            return "1.0";
        }

        public override string ToString()
        {
            return "[AlwaysTrueRandomUseFilter]";
        }
    }
}
