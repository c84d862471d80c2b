// Stand-in for the game's backend server: answers the backend client's HTTP requests on 127.0.0.1 from what earlier requests stored.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// A plain game server on a loopback port. It keeps one account per user token (resource counts,
	/// metrics, devices) and answers login, resources, user state, metrics, metric updates, transactions and
	/// leaderboard rankings. The resource catalogue, the runtime environment, a new account's state and the
	/// transaction rules are whatever its owner puts in <see cref="Resources"/>, <see cref="RuntimeEnvironment"/>,
	/// <see cref="NewAccountState"/> and <see cref="Rules"/>; a rule it does not know fails. It cannot verify an
	/// identity (Facebook, Google, ...): a login or auth request that names one fails, unless a test let it through.
	/// </summary>
	public class LocalGameServer : IDisposable
	{
		/// <summary>
		/// One user on the server.
		/// </summary>
		public class Account
		{
			public string Token;
			public Dictionary<string, int> State = new Dictionary<string, int>();
			public JObject Metrics = new JObject();
			public int StateVersion;
			public int Transactions;
			public int Iaps;
			/// <summary>
			/// The devices that logged in as this user, the first one its owner.
			/// </summary>
			public List<string> Devices = new List<string>();
			public DateTime Created = DateTime.UtcNow;
		}

		/// <summary>
		/// Applies a transaction rule to the account (its state and metrics) and tells whether it was
		/// accepted; a refused rule must leave the account as it was.
		/// </summary>
		public delegate bool RuleHandler(string _rule, IList<string> _resources, JObject _parameters, Account _account);

		private HttpListener m_listener;
		private Thread m_thread;
		private object m_lock = new object();
		private Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
		private Dictionary<string, string> m_loginKeys = new Dictionary<string, string>();
		private int m_nextId = 1;
		private List<string> m_requests = new List<string>();
		private string m_accountsFile;
		private HashSet<string> m_authLetThroughByTests = new HashSet<string>();

		public JArray Resources = new JArray();
		public JObject RuntimeEnvironment = new JObject();
		/// <summary>
		/// The game state ("state" of the user state answer: resource -> {count}) that a new account starts with.
		/// </summary>
		public JObject NewAccountState = new JObject();
		public Dictionary<string, RuleHandler> Rules = new Dictionary<string, RuleHandler>();
		/// <summary>
		/// The metric that holds a user's score on a leaderboard.
		/// </summary>
		public Func<string, string> LeaderboardMetric = _leaderboard => _leaderboard;

		/// <summary>
		/// Listens on the given loopback port, or on a free one when it is 0.
		/// </summary>
		public LocalGameServer(int _port = 0)
		{
			// A free port can be taken by another socket before the listener binds it: then try another.
			for (int attempt = 1; ; attempt++) {
				int port = (_port != 0) ? _port : FreePort();
				Url = "http://127.0.0.1:" + port + "/";
				m_listener = new HttpListener();
				m_listener.Prefixes.Add(Url);
				try {
					m_listener.Start();
					break;
				} catch (HttpListenerException) when (_port == 0 && attempt < 5) {
					m_listener.Close();
				}
			}
			m_thread = new Thread(Serve);
			m_thread.IsBackground = true;
			m_thread.Start();
		}

		/// <summary>
		/// The server address to give the client as its server URL.
		/// </summary>
		public string Url { get; private set; }

		/// <summary>
		/// "METHOD path" of every request received, in order.
		/// </summary>
		public IList<string> Requests
		{
			get { lock (m_lock) { return new List<string>(m_requests); } }
		}

		public Account GetAccount(string _token)
		{
			lock (m_lock) {
				Account account;
				return m_accounts.TryGetValue(_token ?? string.Empty, out account) ? account : null;
			}
		}

		/// <summary>
		/// A new user, e.g. another player on the leaderboards.
		/// </summary>
		public Account CreateAccount()
		{
			lock (m_lock) {
				Account account = new Account();
				account.Token = "user-" + (m_nextId++);
				foreach (JProperty resource in NewAccountState.Properties()) {
					account.State[resource.Name] = resource.Value.Value<int>("count");
				}
				m_accounts[account.Token] = account;
				return account;
			}
		}

		/// <summary>
		/// For tests only: logins with this auth method and id are accepted, as if the server had verified
		/// the identity. Nothing else in the stand-in ever accepts one.
		/// </summary>
		public void LetAuthLoginThroughForTests(string _method, string _id)
		{
			lock (m_lock) {
				m_authLetThroughByTests.Add(_method + ":" + _id);
			}
		}

		/// <summary>
		/// Keeps the accounts in a file, as a server keeps them on its disk: read now, written after each request.
		/// </summary>
		public void KeepAccountsIn(string _file)
		{
			lock (m_lock) {
				m_accountsFile = _file;
				if (File.Exists(_file)) {
					JObject saved = JObject.Parse(File.ReadAllText(_file));
					m_accounts = saved["accounts"].ToObject<Dictionary<string, Account>>();
					m_loginKeys = saved["logins"].ToObject<Dictionary<string, string>>();
					m_nextId = saved.Value<int>("next");
				}
			}
		}

		public void Dispose()
		{
			try {
				m_listener.Stop();
				m_listener.Close();
			} catch (ObjectDisposedException) {
			}
		}

		private static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		private void Serve()
		{
			while (m_listener.IsListening) {
				HttpListenerContext context;
				try {
					context = m_listener.GetContext();
				} catch (Exception) {
					return;
				}
				// The connectivity checks' two pages, as the real check pages answer them.
				switch (context.Request.Url.AbsolutePath) {
					case "/generate_204":
						Reply(context, 204, "text/plain", string.Empty);
						continue;
					case "/library/test/success.html":
						Reply(context, 200, "text/html", "<HTML><HEAD><TITLE>Success</TITLE></HEAD><BODY>Success</BODY></HTML>");
						continue;
				}
				JObject answer;
				try {
					lock (m_lock) {
						answer = Answer(context.Request);
						if (m_accountsFile != null) {
							File.WriteAllText(m_accountsFile, new JObject { { "accounts", JObject.FromObject(m_accounts) },
								{ "logins", JObject.FromObject(m_loginKeys) }, { "next", m_nextId } }.ToString());
						}
					}
				} catch (Exception e) {
					Console.WriteLine("LocalGameServer: " + e);
					answer = Status("SERVER_ERROR");
				}
				Reply(context, 200, "application/json", answer.ToString(Newtonsoft.Json.Formatting.None));
			}
		}

		private static void Reply(HttpListenerContext _context, int _status, string _contentType, string _body)
		{
			byte[] body = Encoding.UTF8.GetBytes(_body);
			try {
				_context.Response.StatusCode = _status;
				_context.Response.ContentType = _contentType;
				_context.Response.ContentLength64 = body.Length;
				_context.Response.OutputStream.Write(body, 0, body.Length);
				_context.Response.Close();
			} catch (Exception) {
			}
		}

		private JObject Answer(HttpListenerRequest _request)
		{
			string path = _request.Url.AbsolutePath.Trim('/');
			m_requests.Add(_request.HttpMethod + " " + path);
			Dictionary<string, string> form = ParseForm(ReadBody(_request));
			Dictionary<string, string> query = ParseForm(_request.Url.Query.TrimStart('?'));

			if (path == string.Empty) {
				return Status("OK");
			}
			if (path == "login") {
				return Login(_request, form);
			}
			if (path == "device/retrieve") {
				return Ok("device_id", DeviceOf(Get(form, "user_token")) ?? _request.Headers["X-device-udid"]);
			}

			Account account = GetAccount(_request.Headers["X-user-token"]);
			if (account == null) {
				return Status("INVALID_USER_ID");
			}

			switch (path) {
				case "game/resources":
					return Ok("resources", Resources);
				case "game/user_state":
					JObject state = Ok("game_state", GameState(account));
					state["runtime_environment"] = RuntimeEnvironment;
					return state;
				case "game/gamification/user_metrics":
					return Ok("metrics", account.Metrics);
				case "game/gamification/update_metric":
					return Ok("metrics", UpdateMetrics(account, new JArray(new JObject {
						{ "action", Get(form, "action") }, { "key", Get(form, "key") }, { "value", Get(form, "value") } })));
				case "game/gamification/update_metric/batch":
					return Ok("metrics", UpdateMetrics(account, JToken.Parse(Get(form, "batch"))));
				case "game/transaction/execute":
					return Transaction(account, form);
				case "leaderboards/rankings":
					return Ok("data", Rankings(account, Get(query, "leaderboards")));
				case "auth/submit":
					return Status(m_authLetThroughByTests.Contains(Get(form, "auth_method") + ":" + Get(form, "auth_uuid")) ? "OK" : "FAIL");
				case "auth/switch":
					return Status("FAIL");
			}

			if (path.StartsWith("leaderboards/") && path.EndsWith("/ranking")) {
				string leaderboard = path.Substring("leaderboards/".Length, path.Length - "leaderboards/".Length - "/ranking".Length);
				float score = float.Parse(Get(query, "score"), CultureInfo.InvariantCulture);
				return Ok("data", Ranking(leaderboard, score));
			}
			return Status("INVALID_REQUEST");
		}

		/// <summary>
		/// One account per device; a login that names an auth method fails (FAIL, no profile), unless a test let
		/// that method and id through, which then have their own account.
		/// </summary>
		private JObject Login(HttpListenerRequest _request, Dictionary<string, string> _form)
		{
			JObject data = JObject.Parse(Get(_form, "login_data"));
			JObject auth = data["auth"] as JObject;
			string device = _request.Headers["X-device-udid"];
			string key = "device:" + device;
			if (auth != null) {
				key = auth.Value<string>("method") + ":" + auth.Value<string>("id");
				if (!m_authLetThroughByTests.Contains(key)) {
					return Status("FAIL");
				}
				key = "auth:" + key;
			}

			string token;
			if (!m_loginKeys.TryGetValue(key, out token)) {
				token = CreateAccount().Token;
				m_loginKeys[key] = token;
			}
			Account user = m_accounts[token];
			if (!user.Devices.Contains(device)) {
				user.Devices.Add(device);
			}
			return Ok("profile", new JObject {
				{ "profile", user.Token },
				{ "created", (long)(user.Created - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds },
				{ "transactions", user.Transactions },
				{ "iaps", user.Iaps },
				{ "devices", user.Devices.Count },
				{ "device_owner", user.Devices[0] == device }
			});
		}

		/// <summary>
		/// The device that the user logged in from without an auth method; null for a token that
		/// names no such user (a device that never had one keeps its own id).
		/// </summary>
		private string DeviceOf(string _token)
		{
			return m_loginKeys.Where(_login => _login.Value == _token && _login.Key.StartsWith("device:"))
				.Select(_login => _login.Key.Substring("device:".Length)).FirstOrDefault();
		}

		private JObject Transaction(Account _account, Dictionary<string, string> _form)
		{
			string rule = Get(_form, "rule");
			IList<string> resources = JObject.Parse(Get(_form, "resource_list")).Properties().Select(_p => _p.Name).ToList();
			JObject parameters = JObject.Parse(Get(_form, "raw_parameters"));

			Dictionary<string, int> before = new Dictionary<string, int>(_account.State);
			RuleHandler handler;
			if (!Rules.TryGetValue(rule ?? string.Empty, out handler) || !handler(rule, resources, parameters, _account)) {
				return Status("FAIL");
			}

			_account.Transactions++;
			if (rule == "buy_iap") {
				_account.Iaps++;
			}
			_account.StateVersion++;
			JObject diff = new JObject();
			foreach (string name in _account.State.Keys.Union(before.Keys)) {
				int was, now;
				before.TryGetValue(name, out was);
				_account.State.TryGetValue(name, out now);
				if (now != was) {
					diff[name] = now - was;
				}
			}
			JObject answer = Ok("transaction_id", "t" + _account.Transactions);
			answer["game_state"] = GameState(_account);
			answer["diff_state"] = diff;
			return answer;
		}

		private JObject GameState(Account _account)
		{
			JObject state = new JObject();
			foreach (KeyValuePair<string, int> entry in _account.State) {
				state[entry.Key] = new JObject { { "count", entry.Value } };
			}
			return new JObject { { "state", state }, { "version", _account.StateVersion } };
		}

		/// <summary>
		/// Applies the modifications ({action, key, value}) found in the payload and answers the
		/// metrics they changed.
		/// </summary>
		private JObject UpdateMetrics(Account _account, JToken _modifications)
		{
			JObject changed = new JObject();
			foreach (JObject modification in new JToken[] { _modifications }.Concat(((JContainer)_modifications).Descendants()).OfType<JObject>().Where(_o => _o["action"] != null && _o["key"] != null)) {
				string key = modification.Value<string>("key");
				JToken value = Typed(modification.Value<string>("value"));
				JToken current = _account.Metrics[key];
				switch (modification.Value<string>("action")) {
					case "add":
						value = (current == null) ? value : Number(current.Value<double>() + value.Value<double>());
						break;
					case "subtract":
						value = Number(((current == null) ? 0 : current.Value<double>()) - value.Value<double>());
						break;
					case "replace_gt":
						if (current != null && value.Value<double>() <= current.Value<double>()) { value = current; }
						break;
					case "replace_lt":
						if (current != null && value.Value<double>() >= current.Value<double>()) { value = current; }
						break;
				}
				_account.Metrics[key] = value;
				changed[key] = value;
			}
			return changed;
		}

		private JArray Rankings(Account _account, string _leaderboards)
		{
			JArray rankings = new JArray();
			foreach (string entry in (_leaderboards ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
				string[] parts = entry.Split(':');
				float score;
				if (parts.Length > 1) {
					score = float.Parse(parts[1], CultureInfo.InvariantCulture);
				} else {
					JToken metric = _account.Metrics[LeaderboardMetric(parts[0])];
					if (metric == null) {
						continue;
					}
					score = metric.Value<float>();
				}
				rankings.Add(Ranking(parts[0], score));
			}
			return rankings;
		}

		/// <summary>
		/// The rank of a score among the scores of all accounts on the leaderboard (1 is the best).
		/// </summary>
		private JObject Ranking(string _leaderboard, float _score)
		{
			string metricName = LeaderboardMetric(_leaderboard);
			List<float> scores = m_accounts.Values.Where(_a => _a.Metrics[metricName] != null).Select(_a => _a.Metrics[metricName].Value<float>()).ToList();
			return new JObject {
				{ "leaderboard", _leaderboard },
				{ "score", _score },
				{ "rank", 1 + scores.Count(_s => _s > _score) },
				{ "total", Math.Max(scores.Count, 1) }
			};
		}

		private static JObject Ok(string _key, JToken _value)
		{
			JObject answer = Status("OK");
			answer[_key] = _value;
			return answer;
		}

		private static JObject Status(string _status)
		{
			return new JObject { { "status", _status } };
		}

		private static JToken Typed(string _value)
		{
			double number;
			if (_value != null && double.TryParse(_value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
				return Number(number);
			}
			return new JValue(_value);
		}

		private static JToken Number(double _value)
		{
			if (_value == Math.Floor(_value) && Math.Abs(_value) < int.MaxValue) {
				return new JValue((int)_value);
			}
			return new JValue(_value);
		}

		private static string Get(Dictionary<string, string> _values, string _key)
		{
			string value;
			return _values.TryGetValue(_key, out value) ? value : null;
		}

		private static string ReadBody(HttpListenerRequest _request)
		{
			if (!_request.HasEntityBody) {
				return string.Empty;
			}
			using (StreamReader reader = new StreamReader(_request.InputStream, Encoding.UTF8)) {
				return reader.ReadToEnd();
			}
		}

		private static Dictionary<string, string> ParseForm(string _text)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (string pair in _text.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries)) {
				int equals = pair.IndexOf('=');
				string key = (equals < 0) ? pair : pair.Substring(0, equals);
				string value = (equals < 0) ? string.Empty : pair.Substring(equals + 1);
				values[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
			}
			return values;
		}
	}
}
