// Stand-in for Google Play Games' saved games (GooglePlayGames.BasicApi.SavedGame): cloud save kept as
// files in persistentDataPath/cloud/<name> (+ <name>.meta) (SDK stand-in; not Google's code).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SdkStandIn;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success,
        AuthenticationError
    }

    public enum SelectUIStatus
    {
        SavedGameSelected,
        UserClosedUI,
        AuthenticationError
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    public class SavedGameMetadataUpdate
    {
        public TimeSpan? UpdatedPlayedTime;
        public string UpdatedDescription;

        public class Builder
        {
            private readonly SavedGameMetadataUpdate m_Update = new SavedGameMetadataUpdate();

            public Builder WithUpdatedPlayedTime(TimeSpan playedTime)
            {
                m_Update.UpdatedPlayedTime = playedTime;
                return this;
            }

            public Builder WithUpdatedDescription(string description)
            {
                m_Update.UpdatedDescription = description;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return m_Update;
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI,
            bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi.SavedGame;

    // One cloud save: the bytes live in CloudFolder/<Filename>, played time and description in <Filename>.meta.
    internal class CloudSaveMetadata : ISavedGameMetadata
    {
        public string Filename { get; set; }
        public TimeSpan TotalTimePlayed { get; set; }
        public string Description;
    }

    internal class CloudSaveClient : ISavedGameClient
    {
        private readonly PlayGamesLocalUser m_User;

        public CloudSaveClient(PlayGamesLocalUser user)
        {
            m_User = user;
        }

        private static string CloudFolder
        {
            get { return PlayGamesPlatform.CloudFolder; }
        }

        private static string DataPath(string filename)
        {
            return Path.Combine(CloudFolder, filename);
        }

        private static CloudSaveMetadata Load(string filename)
        {
            CloudSaveMetadata meta = new CloudSaveMetadata();
            meta.Filename = filename;
            meta.Description = string.Empty;
            string metaPath = DataPath(filename) + ".meta";
            if (File.Exists(metaPath))
            {
                string[] lines = File.ReadAllLines(metaPath);
                meta.TotalTimePlayed = TimeSpan.FromTicks(long.Parse(lines[0], CultureInfo.InvariantCulture));
                meta.Description = lines.Length > 1 ? lines[1] : string.Empty;
            }
            return meta;
        }

        /// <summary>
        /// The source and resolution strategy are ignored, and no conflict is ever resolved. A name
        /// with no .meta file still opens, with zero played time and an empty description, and
        /// nothing is written until CommitUpdate.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!m_User.authenticated)
            {
                NextFrame.Run(() => callback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            CloudSaveMetadata meta = Load(filename);
            NextFrame.Run(() => callback(SavedGameRequestStatus.Success, meta));
        }

        /// <summary>
        /// Reads the local file; a save that was never committed gives an empty array rather than
        /// an error.
        /// </summary>
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!m_User.authenticated)
            {
                NextFrame.Run(() => completedCallback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            string path = DataPath(metadata.Filename);
            byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            NextFrame.Run(() => completedCallback(SavedGameRequestStatus.Success, data));
        }

        /// <summary>
        /// Only the Filename of the given metadata is used. The stored metadata is reloaded and
        /// updated field by field, so an update that sets neither field keeps the old played time
        /// and description.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!m_User.authenticated)
            {
                NextFrame.Run(() => callback(SavedGameRequestStatus.AuthenticationError, null));
                return;
            }
            CloudSaveMetadata meta = Load(metadata.Filename);
            if (updateForMetadata.UpdatedPlayedTime.HasValue)
            {
                meta.TotalTimePlayed = updateForMetadata.UpdatedPlayedTime.Value;
            }
            if (updateForMetadata.UpdatedDescription != null)
            {
                meta.Description = updateForMetadata.UpdatedDescription;
            }
            Directory.CreateDirectory(CloudFolder);
            File.WriteAllBytes(DataPath(meta.Filename), updatedBinaryData);
            File.WriteAllLines(DataPath(meta.Filename) + ".meta",
                new string[] { meta.TotalTimePlayed.Ticks.ToString(CultureInfo.InvariantCulture), meta.Description });
            Debug.Log("[play games] cloud save " + meta.Filename + " (" + updatedBinaryData.Length + " bytes)");
            NextFrame.Run(() => callback(SavedGameRequestStatus.Success, meta));
        }

        private static List<ISavedGameMetadata> All()
        {
            List<ISavedGameMetadata> saves = new List<ISavedGameMetadata>();
            if (Directory.Exists(CloudFolder))
            {
                string[] files = Directory.GetFiles(CloudFolder);
                // Newest first.
                Array.Sort(files, (a, b) => File.GetLastWriteTimeUtc(b).CompareTo(File.GetLastWriteTimeUtc(a)));
                foreach (string file in files)
                {
                    if (!file.EndsWith(".meta", StringComparison.Ordinal))
                    {
                        saves.Add(Load(Path.GetFileName(file)));
                    }
                }
            }
            return saves;
        }

        /// <summary>
        /// The data source is ignored; the list comes from the local cloud folder.
        /// </summary>
        public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
        {
            if (!m_User.authenticated)
            {
                NextFrame.Run(() => callback(SavedGameRequestStatus.AuthenticationError, new List<ISavedGameMetadata>()));
                return;
            }
            List<ISavedGameMetadata> saves = All();
            NextFrame.Run(() => callback(SavedGameRequestStatus.Success, saves));
        }

        // No picker to show: the newest save is chosen; with none the player "closes" the UI.
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI,
            bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            if (!m_User.authenticated)
            {
                NextFrame.Run(() => callback(SelectUIStatus.AuthenticationError, null));
                return;
            }
            List<ISavedGameMetadata> saves = All();
            Debug.Log("[play games] select saved game: " + (saves.Count > 0 ? saves[0].Filename : "none"));
            if (saves.Count > 0)
            {
                NextFrame.Run(() => callback(SelectUIStatus.SavedGameSelected, saves[0]));
            }
            else
            {
                NextFrame.Run(() => callback(SelectUIStatus.UserClosedUI, null));
            }
        }
    }
}
