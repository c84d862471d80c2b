/*
 * SetActionPack with the use count fixed at 1.
 */
namespace ZENLALIA.Flow
{
    public class SetActionPackOnce : SetActionPack
    {
        public SetActionPackOnce(string _client, IActionPack _actionPack) : 
            base(_client, _actionPack, 1)
        {
        }
    }
}
