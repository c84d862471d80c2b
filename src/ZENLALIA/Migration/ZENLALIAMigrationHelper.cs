/*
 * Runs one round of migrations for a login policy. It builds the list for that policy, keeps the
 * migrations whose checkers pass, and runs them one at a time, starting the next only after the
 * current one dispatches MigrationEnded. It dispatches a queue-started event, a progress event
 * after each migration, and a complete event with the counts and whether every migration allowed
 * synchronizing. It forwards all other events from the active migration to its own listeners. One
 * lazily created instance holds the round's state, so each RunMigrations call replaces the queue
 * and counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZENLALIA.Migration.CrossPlatform;
using UnityEngine;
using ZENLALIA.Migration.IOS;
using ValleRia.Application;
using ValleRia.Collections;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.PersistentStorage;
using ValleRia.Logging;
using Brimenex.Servercomm;
using ValleRia.Utils;
using GameMetrics=Brimenex.GameMetrics;
using Brimenex.Events;

namespace ZENLALIA.Migration
{
    public class ZENLALIAMigrationHelper : EventDispatcher , IEventReceiver
    {
        /// <summary>
        /// Created on first access of Instance and kept for the rest of the app's life.
        /// </summary>
        private static ZENLALIAMigrationHelper instance; 

        private IMigrationListProvider m_migrationProvider;
        private IMigration m_activeMigration;
        /// <summary>
        /// Replaced wholesale by each RunMigrations call, not appended to.
        /// </summary>
        private Queue<IMigration> m_migrationQueue;

        // Properties for current migration round
        private MigrationLoginPolicy m_currentLoginPolicy;

        /// <summary>
        /// Counters for the current round. The total is fixed when the round starts; the success
        /// count grows as migrations end.
        /// </summary>
        private int m_currentQueueCount;
        private int m_currentQueueSuccessful;
        /// <summary>
        /// Starts true for each round and is ANDed with each finished migration's
        /// ShouldSynchronize, so one false keeps it false.
        /// </summary>
        private bool m_canSync;

        private ZENLALIAMigrationHelper()
        {
            m_migrationProvider = null;
            m_activeMigration = null;
            m_migrationQueue = new Queue<IMigration>();
        }

        public static ZENLALIAMigrationHelper Instance
        {
            get
            {
                if ( instance == null )
                {
                    instance = new ZENLALIAMigrationHelper();
                }
                return instance;
            }
        }
        
        public void RunMigrations(MigrationLoginPolicy _policy)
        {
            // The provider is rebuilt on every call, so each round gets fresh checker and
            // migration objects.
            var activeMigrations = GetListProvider(_policy).GetActiveMigrationsByPolicy(_policy);
            m_migrationQueue = new Queue<IMigration>(activeMigrations);
            
            m_currentLoginPolicy       = _policy;
            m_currentQueueCount        = m_migrationQueue.Count;
            m_currentQueueSuccessful   = 0;
            m_canSync                  = true;

            // Sent before the first migration runs, carrying the total, so listeners can size
            // progress output.
            DispatchEvent(new MigrationQueueStarted(m_currentLoginPolicy, m_currentQueueCount));
            
            SW.Logger.Notice("--- Migrations to execute for policy <color=#22aaff>'" + _policy + "'</color>: <color=#ffffff>" + activeMigrations.ToList().ConvertAll(item => item.Name).Dump() + "</color>. Starting execution now.");
            RunNext();
        }

        private void RunNext()
        {
            // Stops listening to the previous migration, so its later events are no longer
            // forwarded.
            if (m_activeMigration != null)
            {
                m_activeMigration.RemoveListener(this);
            }
            
            if (m_migrationQueue.Count > 0)
            {
                m_activeMigration = m_migrationQueue.Peek();
                m_migrationQueue.Dequeue();
                
                m_activeMigration.AddListener(this);

                SW.Logger.Notice("Initiating '" + m_activeMigration.Name + "'. It may or may not apply to the current conditions. ");
              
                // Captured in a local so the handler reads ShouldSynchronize from the migration it
                // was registered on.
                var currentMigration = m_activeMigration;
                // Registered before Run, so a migration that ends synchronously inside Run is
                // still counted. For example, with three migrations where the second fails,
                // progress events carry successful counts 1, 1 and 2, then the complete event
                // reports 3 total and 2 successful.
                EventReceiver<MigrationEnded>.ListenOnce( currentMigration , ( MigrationEnded ev ) =>
                    {
                        if (ev.Success) m_currentQueueSuccessful++;
                        
                        m_canSync = m_canSync && currentMigration.ShouldSynchronize;

                        DispatchProgress();
                        
                        // Chaining from the end handler is the only way the queue advances. A
                        // migration that never dispatches MigrationEnded stalls the round.
                        RunNext();
                    }
                );
                m_activeMigration.Run();
            }
            else
            {
                // Also reached at once for an empty round, which completes with 0 total, 0
                // successful and sync allowed.
                DispatchComplete();
            }
        }

        private void DispatchComplete()
        {
            SW.Logger.Notice("All migrations are now complete. The application flow should move on.");
            DispatchEvent(new MigrationQueueComplete(m_currentLoginPolicy, m_currentQueueCount, m_currentQueueSuccessful, m_canSync)); 
        }

        private void DispatchProgress()
        {
            DispatchEvent( new MigrationQueueProgress(m_currentLoginPolicy, m_currentQueueCount, m_currentQueueSuccessful));
        }
        /// <summary>
        /// ACBv1 migration data is read from the app's main storage.
        /// </summary>
        private IPersistentStorage ACBv1PersistentStorage
        {
            get
            {
                SW.Logger.Debug("Returning RealStorage for migration");
                return RealStorage;
            }
        }
        
        /// <summary>
        /// Looked up by service ID each time the property is read.
        /// </summary>
        private IPersistentStorage LegacyDeviceIDStorage
        {
            get { return ValleRia.Application.ServicesByID.GetService<IPersistentStorage>("filebased_storage_per_device"); }
        }

        private IPersistentStorage RealStorage
        {
            get { return SW.Storage; }
        }

        private IPersistentStorage MockStorage
        {
            get
            {
                MockAddonDataProvider mockDataProvider = new MockAddonDataProvider();
                return mockDataProvider.MockStorage;
            }
        }
        #region Providers



        /// <summary>
        /// Any policy other than ManualLogin gets the post-login list.
        /// </summary>
        private IMigrationListProvider GetListProvider(MigrationLoginPolicy _policy)
        {
            if (_policy == MigrationLoginPolicy.ManualLogin)
            {
                return CreateManualLoginMigrations();
            }
            else
            {
                return CreatePostLoginMigrations();
            }
        }

        /// <summary>
        /// Migrations run in the order they are added here. The provider also drops any whose own
        /// login policy differs from the round's.
        /// </summary>
        private IMigrationListProvider CreateManualLoginMigrations()
        {
            var provider = new CompositeMigrationListProvider();

            // Save ACBv1 migration
            provider.Add(
                  _checker: new PlatformMigrationChecker(PlatformConsts.Platform.IOS)
                , _migration: new RepeatUntilSuccessMigration(new ACBv1Migration(ACBv1PersistentStorage), TimeSpan.FromSeconds(20))
            );
            
            // Legacy device ID management
            var migration = new LegacyDeviceIDProviderMigration(LegacyDeviceIDStorage);
            // The device ID migration is wrapped to allow a fixed three attempts. The checker is
            // read from the inner migration, since the wrapper is only the runner.
            provider.Add(migration.GetChecker() , new RepeatFixedTimesMigration(migration , 3));

            return provider;
        }
         
        /// <summary>
        /// Most post-login migrations are wrapped for a fixed three attempts. Each checker comes
        /// from the inner migration.
        /// </summary>
        private IMigrationListProvider CreatePostLoginMigrations()
        {   
		    var provider = new CompositeMigrationListProvider();
            
            var postACBv1Migration = new PostACBv1Migration();
            provider.Add(postACBv1Migration.GetChecker() , new RepeatFixedTimesMigration(postACBv1Migration , 3));

            var singleGameModeMigration = new SingleGameModeMigration();
            provider.Add(singleGameModeMigration.GetChecker() , new RepeatFixedTimesMigration(singleGameModeMigration , 3));
            
            var postACBv1PayingMigration = new PostACBv1PayingMigration();
            provider.Add(postACBv1PayingMigration.GetChecker() , new RepeatFixedTimesMigration(postACBv1PayingMigration , 3));

            var statsMigration = new StatsMigration();
            provider.Add(statsMigration.GetChecker(), new RepeatFixedTimesMigration(statsMigration, 3));
             
            var inventorySlotMigration = new InventorySlotMigration();
            provider.Add(inventorySlotMigration.GetChecker(), new RepeatFixedTimesMigration(inventorySlotMigration, 3));

            var walrusInventoryRetirementMigration = new WalrusInventoryRetirementMigration();
            provider.Add(walrusInventoryRetirementMigration.GetChecker(), new RepeatFixedTimesMigration(walrusInventoryRetirementMigration, 3));
            
            var legacyDailyBoostPromptMigration = new LegacyDailyBoostPromptMigration();
            // This migration, the Facebook prompt migration and FirstVersionMigration are added
            // directly, without a repeat wrapper.
            provider.Add(legacyDailyBoostPromptMigration.GetChecker(), legacyDailyBoostPromptMigration);
                
            var legacyFacebookPromptMigration = new LegacyFacebookPromptMigration();
            provider.Add(legacyFacebookPromptMigration.GetChecker(), legacyFacebookPromptMigration);

            var modifyMetricsMigration = new FirstVersionMigration();
            provider.Add(modifyMetricsMigration.GetChecker(), modifyMetricsMigration);
            
            var giveFreePassStatsMigration = new FreePassStatsMigration();
            provider.Add(giveFreePassStatsMigration.GetChecker(), new RepeatFixedTimesMigration(giveFreePassStatsMigration, 3));
            
            return provider;
        }
        #endregion

        #region Generic Handlers
        public double MigrationProgress
        {
            get
            {
                // Reads 0 before any migration has started in this instance's lifetime.
                return m_activeMigration != null ? m_activeMigration.Progress : 0;
            }
        }

        public IMigration ActiveMigration
        {
            get
            {
                return m_activeMigration;
            }
        }
        #endregion
        
                
        /// <summary>
        /// Forwards the active migration's events, such as MigrationError, to this helper's
        /// listeners. MigrationEnded is left out because the helper handles it itself and reports
        /// through its own queue events instead.
        /// </summary>
        public void notify ( Event _event )
        {
            if ( _event.type  != "MigrationEnded" )
            {
                DispatchEvent(_event);
            }
        }
    }
}
