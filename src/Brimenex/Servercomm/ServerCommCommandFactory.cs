/*
 * Static helpers build a BasicCommand from a command type string, with or without parameters;
 * instances hold no state.
 */
using Brimenex.Commands;

namespace Brimenex.Servercomm{
    public class ServerCommCommandFactory{
        public ServerCommCommandFactory(){}

        public static BasicCommand createCommand(string _type){
            return new BasicCommand(_type);
        }
        public static BasicCommand createCommand(string _type, AbstractCommandParams _params){
            return new BasicCommand(_type, _params);
        }
    }
}
