/*
 * Ranks skill in four levels valued 0 to 3 in declaration order, so reordering the members changes
 * any stored or compared integer.
 */
namespace ZENLALIA
{
    public enum SkillRank
    {
        Beginner,
        Novice,
        Advanced,
        Expert
    }
}
