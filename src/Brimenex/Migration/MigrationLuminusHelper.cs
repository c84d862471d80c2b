/*
 * Sets up a separate workspace for migrations. The constructor deletes and recreates a directory
 * under the app's persistent data path, asks the provider for a config rooted there, and adds
 * relay, HTTP request and online connection recipes. The Luminus property sets up the Luminus
 * singleton with that config on first use and registers this helper as its listener, and every
 * command helper goes through that property. From then on, notify keeps the last ServerError,
 * clears it when a command finishes, and raises OnError for each error.
 */
using System;
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Core.Config;
using Brimenex.Commands;
using Brimenex.ConnectionMode;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.StlAbstraction;
using UnityEngine;

namespace Brimenex.Migration
{
  public class MigrationLuminusHelper : IEventReceiver
  {
    string m_path;
    ComposableConfig m_config;
    bool m_luminusHasBeenSetUp;
    ServerError m_lastError;

    /// <summary>
    /// Called once with the migration directory path; the config it returns is then extended with
    /// the recipes added in CreateLuminusConfiguration.
    /// </summary>
    Func<string,ComposableConfig> m_configProvider;
    public Action<ServerError> OnError;

    public MigrationLuminusHelper (Func<string,ComposableConfig> _configProvider)
      : this ("migration", _configProvider)
    {}

    public MigrationLuminusHelper (string _directoryName, Func<string,ComposableConfig> _configProvider)
    {
      m_configProvider = _configProvider;

      // Order matters here: CreateMigrationDirectory sets m_path, which CreateLuminusConfiguration
      // passes to the provider.
      CreateMigrationDirectory (_directoryName);
      CreateLuminusConfiguration ();

      m_luminusHasBeenSetUp = false;
    }

    public string Path { get { return m_path; } }

    public ComposableConfig Config { get { return m_config; } }

    public Luminus Luminus {
      get {
        if (! m_luminusHasBeenSetUp)
        {
          Luminus.Instance.Setup (Config);
          Luminus.Instance.AddListener (this);
          m_luminusHasBeenSetUp = true;
        }
        return Luminus.Instance;
      }
    }

    public void CleanUp ()
    {
      Luminus.Reset ();
      Directory.Delete (Path, true);
    }

    public string UserTokenOrLastUsed {
      get { return Luminus.UserTokenOrLastUsed; }
    }

    /// <summary>
    /// Builds a new list on each read, holding the event IDs that are handed to the relay recipe.
    /// </summary>
    public List<string> ExposedEvents {
      get { return new List<string>(new string[] {
        UserStateChange.EVENT_ID,
        TransactionComplete.EVENT_ID,
        FileListReceived.EVENT_ID,
        ServerError.EVENT_ID,
        CommandExecution.EVENT_ID,
        UploadProgress.EVENT_ID,
        DeviceIDRetrieved.EVENT_ID
      });}
    }

    /// <summary>
    /// True from a ServerError until the next CommandExecution with status Finished clears it.
    /// </summary>
    public bool HaveError {
      get { return m_lastError != null; }
    }

    public ServerError LastError {
      get { return m_lastError; }
    }

    public void Login ()
    {
      Luminus.Login ();
    }

    public void Transaction (string _rule, List<string> _resources, Dictionary<string, string> _parameters)
    {
      Luminus.ExecuteCommand (new BasicCommand ("execute_transaction",
                                                new TransactionParams (_rule, _resources, _parameters)));
    }

    /// <summary>
    /// The shorter overloads fill in an empty resource list or parameter dictionary, never null.
    /// </summary>
    public void Transaction (string _rule, Dictionary<string, string> _parameters)
    {
      Transaction (_rule, new List<string>(), _parameters);
    }

    public void Transaction (string _rule, List<string> _resources)
    {
      Transaction (_rule, _resources, new Dictionary<string, string>());
    }

    public void Transaction (string _rule)
    {
      Transaction (_rule, new List<string>(), new Dictionary<string, string>());
    }

    public void RequestDeviceID (string _userToken)
    {
      Luminus.ExecuteCommand (new BasicCommand ("retrieve_device_id", new DeviceRetrievalParams (_userToken, SW.CurrentPlatformName)));
    }

    void CreateMigrationDirectory (string _directoryName)
    {
      // Any directory left from an earlier helper is removed with its contents, so each helper
      // starts from an empty folder.
      m_path = System.IO.Path.Combine (UnityEngine.Application.persistentDataPath, _directoryName);

      if (Directory.Exists (m_path))
      {
        Directory.Delete (m_path, true);
      }

      Directory.CreateDirectory (m_path);
    }

    void CreateLuminusConfiguration ()
    {
      m_config = m_configProvider(Path);
      m_config.Add (new RelayDecisionMakerRecipe (ExposedEvents));
      m_config.Add (new HttpRequestFactoryRecipe("https://game-server.example/", TimeSpan.FromSeconds(60)));
      m_config.Add (new ConnectionModeRecipe (AbstractConnectionMode.Mode.Online, DefaultConfig.DefaultConnectionModeCheckers));
    }

    public void notify (Event _ev)
    {
      switch (_ev.type)
      {
      case CommandExecution.EVENT_ID:
        CommandExecution cEv = _ev as CommandExecution;
        if (cEv.CommandStatus == CommandExecution.Status.Finished)
        {
          m_lastError = null;
        }
        break;
      case ServerError.EVENT_ID:
        m_lastError = (_ev as ServerError);
        if (OnError != null)
          OnError (m_lastError);
        break;
      default:
        break;
      }
    }

    public void OnCommandFinishedExecution (EventReceiverCallback<CommandExecution> _callback)
    {
      // The filter passes only non-null events whose status is Finished, so events with any other
      // status do not reach the callback.
      DispatchHelper<CommandExecution>.ListenOnce (Luminus, _callback,
        (_ev) => (_ev != null && _ev.CommandStatus == CommandExecution.Status.Finished));
    }
  }
}
