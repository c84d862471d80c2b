/*
 * Chooses a response parser from the command's type string. Resource-list parsers share the
 * context manager passed to the constructor but get a newly built meta manager on every call. Any
 * type not listed falls back to BasicResponseParser.
 */
using System.Collections.Generic;

using Brimenex.Commands;
using Brimenex.Content.Core.Parser;

namespace Brimenex.Servercomm.Json
{
    public class SimpleServerResponseParserFactory : IServerResponseParserFactory
    {
        /// <summary>
        /// This manager is handed unchanged to every ResourcesResponseParser the factory creates.
        /// </summary>
        private ContextParserMgr m_parserMgr;

        public SimpleServerResponseParserFactory(ContextParserMgr _parserMgr)
        {
            m_parserMgr = _parserMgr;
        }

        public IServerResponseParser GetParser(BasicCommand _cmd)
        {
            //NOTE: Explicit use and string literals below to strip use of Brimenex.Servercomm.ServerCommands to minimise dependencies for this API.
            switch(_cmd.type)
            {
                // Every call builds a new parser instance, so no parser state is shared between
                // commands.
                case "login": return new TokenListResponseParser();
                case "request_user_token_switch": return new TokenSwitchParser();
                case "get_game_state": return new UserStateResponseParser();
                case "get_resource_list": return new ResourcesResponseParser(m_parserMgr, GetMetaParser());
                case "get_user_metrics":
                case "update_user_metric":
                // All three metric commands return the same response shape, so they share one
                // parser.
                case "update_user_metrics_batch": return new GameMetricsResponseParser();
                case "get_leaderboard_rankings": return new LeaderboardRankingsResponseParser();
                // A transaction response embeds a game state, so its parser reuses a
                // UserStateResponseParser for that part.
                case "execute_transaction": return new TransactionResponseParser(new UserStateResponseParser());
                case "upload_file": return new FileListResponseParser();
                case "retrieve_device_id": return new DeviceIDParser();
            }

            //Base parser has no resources or contexts to parse, so just return this.
            return new BasicResponseParser();
        }

        /// <summary>
        /// Registers seven meta IDs across three parsers. The ID lists do not overlap, which
        /// MetaParserMgr.RegisterParser requires, since it throws on a repeated ID.
        /// </summary>
        private MetaParserMgr GetMetaParser()
        {
            MetaParserMgr mgr = new MetaParserMgr();
            mgr.RegisterParser(new IdentityMetaParser(new List<string>() { "visible", "hide_on_install", "min_app_version", "max_app_version" }));
            mgr.RegisterParser(new DictionaryMetaParser(new List<string>() { "custom" }));
            mgr.RegisterParser(new LocalisedStringMetaParser(new List<string>() { "description", "title" }));
            return mgr;
        }
    }
}
