using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

#if !USE_NATIVE_SHARE && UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

using GooglePlayGames.BasicApi.SavedGame;
using System.Collections.Generic;

using System.IO;

using System.Runtime.Serialization.Formatters.Binary;

#if UNITY_WP_8_1 && !UNITY_EDITOR
using UnityEngine.SocialPlatforms.GameCenter;
#endif

using System.Collections;

namespace Quanenex
{
    [System.Serializable]
    public class SavedDataBundle
    {
        public SaveData GameData;
    }

    [System.Serializable]
    public class AchievmentList
    {
        public string AchievmentID;
        public string AchievmentGoogle;
        public string AchievmentApple;
    }

    public class GameServiceManager : BaseClass
    {
        public bool SetOffline;
        public AchievmentList[] m_AchievmentList;
        public void DoAwake()
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
        }

        private string PlayerID;
        private string PlayerName;

        private int AutosaveCounter;

        // Seconds since startup already added to each save file's played time.
        private Dictionary<string, int> m_PlayedTimeSaved = new Dictionary<string, int>();

        private ISavedGameMetadata m_saveBundleMetadata;


        public void DoStart()
        {
            if (Data.SaveData.GoogleSignIn)
            {
                LoginGoogle();
            }
        }

        public void LoginGoogle()
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayGamesLocalUser localUser = (PlayGamesLocalUser)Social.localUser;
                    Data.SaveData.PVPData.ConsoleID = localUser.id;
                    Data.SaveData.GoogleSignIn = true;

                    if (Data.NewGame)
                    {
                        AlreadyHaveData();
                    }
                    else
                    {
                        AutoSave();
                        saveToServerAutomatically();
                    }
                }
                else
                {
                }
            });
        }

        public void SignOutGoogle()
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
            Data.SaveData.GoogleSignIn = false;
        }

        public void UnlockAchievment(string _name)
        {

            if (!Social.localUser.authenticated) return;

            string _achievmentname = string.Empty;
            for (int i = 0; i < m_AchievmentList.Length; i++)
            {
                if (m_AchievmentList[i].AchievmentID == _name) _achievmentname = m_AchievmentList[i].AchievmentGoogle;
            }
            Social.ReportProgress(_achievmentname, 100, (bool success) =>
            {
            });
        }

        public void ShowAchievments()
        {

            if (Social.localUser.authenticated)
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    Social.localUser.Authenticate((bool success) =>
                    {
                    });
                }
                else
                {

                }
            }
        }

        public void ShowLeaderboards()
        {
            if (Social.localUser.authenticated)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    Social.localUser.Authenticate((bool success) =>
                    {
                    });

                }
                else
                {

                }
            }
        }

        public void SaveGPGSaveData()
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.OpenWithAutomaticConflictResolution("undefined", DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime, (SavedGameRequestStatus reqStatus, ISavedGameMetadata openedGame) =>
                {

                    if (reqStatus == SavedGameRequestStatus.Success)
                    {
                        m_saveBundleMetadata = openedGame;
                        int played = (int)Time.realtimeSinceStartup;
                        int saved;
                        m_PlayedTimeSaved.TryGetValue(openedGame.Filename, out saved);
                        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                        builder = builder.WithUpdatedPlayedTime(m_saveBundleMetadata.TotalTimePlayed.Add(new TimeSpan(0, 0, played - saved)))
                        .WithUpdatedDescription("Saved game manual at " + System.DateTime.Now);

                        SavedGameMetadataUpdate updatedMetadata = builder.Build();

                        var bundleUpdate = GetDataBundle();

                        savedGameClient.CommitUpdate(m_saveBundleMetadata, updatedMetadata, ToByteArray(bundleUpdate),
                          (SavedGameRequestStatus reqstatusUpdate, ISavedGameMetadata gameUpdate) =>
                             {
                                 if (reqstatusUpdate == SavedGameRequestStatus.Success)
                                 {
                                     m_PlayedTimeSaved[gameUpdate.Filename] = played;
                                     m_saveBundleMetadata = gameUpdate;
                                 }
                                 UI.HideLoading();
                             });
                    }
                    else
                    {
                        UI.HideLoading();
                    }
                });

        }

        public SavedDataBundle GetDataBundle()
        {
            var bundle = new SavedDataBundle();
            bundle.GameData = Data.SaveData;
            return bundle;
        }

        public byte[] ToByteArray(SavedDataBundle bundle)
        {
            var formatter = new BinaryFormatter();
            using (var memoryStream = new MemoryStream())
            {
                formatter.Serialize(memoryStream, bundle);
                return memoryStream.ToArray();
            }
        }

        public SavedDataBundle FromByteArray(byte[] array)
        {
            if (array == null || array.Length == 0)
            {
                return null;
            }
            using (var memoryStream = new MemoryStream(array))
            {
                try
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    var serializationData = (SavedDataBundle)formatter.Deserialize(memoryStream);
                    return serializationData;
                }
                catch (Exception e)
                {
                    Debug.LogError("Error when reading stream: " + e.Message);
                }
            }
            return null;
        }

        public void ShowSelectUI()
        {
            uint maxNumToDisplay = 5;
            bool allowCreateNew = false;
            bool allowDelete = true;

            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            if (savedGameClient != null)
            {
                savedGameClient.ShowSelectSavedGameUI("Select saved game",
                       maxNumToDisplay,
                       allowCreateNew,
                       allowDelete,
                       OnSavedGameSelected);
            }
            else
            {

            }
        }

        public void OnSavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
        {
            if (status == SelectUIStatus.SavedGameSelected)
            {
                // handle selected game save
                if (game.Filename != null && game.Filename != string.Empty)
                {
                    LoadGPGSaveDataFromCloud(game.Filename);
                    UI.ShowLoading();
                }
                else
                {
                    SaveGPGSaveData();
                }


            }
            else if (status != SelectUIStatus.UserClosedUI)
            {
                // handle cancel or error
            }
        }

        public void LoadGPGSaveDataFromCloud(string filename)
        {
            (Social.Active as PlayGamesPlatform).SavedGame.OpenWithAutomaticConflictResolution(filename,
            DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime,
            GPGSavedGameOpened);
        }

        private void GPGSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                (Social.Active as PlayGamesPlatform).SavedGame.ReadBinaryData(game, GPGSavedGameLoaded);
            }
            else
            {
                UI.HideLoading();
            }
        }

        private void GPGSavedGameLoaded(SavedGameRequestStatus status, byte[] data)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                SavedDataBundle dataBundle = FromByteArray(data);
                if (dataBundle == null)
                {
                    UI.HideLoading();
                    return;
                }
                Data.SetSaveData(dataBundle.GameData);
                UI.HideLoading();
                Data.SaveGameData(false, () =>
                {
                    UI.GameServiceUI.LoadDataSuccessPanel.SetActive(true);

                });

            }
            else
            {
                UI.HideLoading();
            }
        }

        public void AlreadyHaveData()
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.FetchAllSavedGames(DataSource.ReadCacheOrNetwork, (SavedGameRequestStatus status, List<ISavedGameMetadata> game) =>
            {
                if (status == SavedGameRequestStatus.Success)
                {
                    if (game.Count > 0)
                    {
                        UI.GameServiceUI.OpenLoadStartPanel();
                    }
                    else
                    {
                    }
                }
            });
        }

        public void saveToServerAutomatically()
        {
            StartCoroutine("SaveToServerAutomatically");
        }

        IEnumerator SaveToServerAutomatically()
        {
#if UNITY_EDITOR
            yield return new WaitForSeconds(1);
#else
            yield return new WaitForSeconds(300);

#endif

            AutoSave();

            saveToServerAutomatically();

        }

        public void AutoSave()
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            string name = string.Empty;
            if (AutosaveCounter == 0)
            {
                name = "autosave_1";
            }
            else if (AutosaveCounter == 1)
            {
                name = "autosave_2";
            }
            else
            {
                name = "autosave_3";
            }
            savedGameClient.OpenWithAutomaticConflictResolution(name, DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime, (SavedGameRequestStatus reqStatus, ISavedGameMetadata openedGame) =>
                {

                    if (reqStatus == SavedGameRequestStatus.Success)
                    {
                        m_saveBundleMetadata = openedGame;
                        int played = (int)Time.realtimeSinceStartup;
                        int saved;
                        m_PlayedTimeSaved.TryGetValue(openedGame.Filename, out saved);
                        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                        builder = builder.WithUpdatedPlayedTime(m_saveBundleMetadata.TotalTimePlayed.Add(new TimeSpan(0, 0, played - saved)))
                        .WithUpdatedDescription("Autosave at " + System.DateTime.Now);

                        SavedGameMetadataUpdate updatedMetadata = builder.Build();

                        var bundleUpdate = GetDataBundle();

                        savedGameClient.CommitUpdate(m_saveBundleMetadata, updatedMetadata, ToByteArray(bundleUpdate),
                          (SavedGameRequestStatus statusupdate, ISavedGameMetadata gameUpdate) =>
                          {
                              if (statusupdate == SavedGameRequestStatus.Success)
                              {
                                  m_PlayedTimeSaved[gameUpdate.Filename] = played;
                                  AutosaveCounter++;
                                  if (AutosaveCounter == 3) AutosaveCounter = 0;
                                  m_saveBundleMetadata = gameUpdate;
                              }
                              else
                              {

                              }
                          });
                    }
                    else
                    {
                    }
                });
        }

    }
}
