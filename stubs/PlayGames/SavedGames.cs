// Stand-in for the Google Play Games saved-games API (PlayGamesPlatform.Instance.SavedGame): a plain
// stand-in for running the game here. Each saved game is one file, savedgames/NAME.json under
// Application.persistentDataPath, holding its data.
// Every request needs the local player signed in (else AuthenticationError), and its callback
// runs at once, before the request returns. The device has one copy of each saved game, so there
// is never a conflict: the data source and the conflict strategy are taken and have no effect.
using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    /// <summary>Where a request may read from; the stand-in always reads the device's files.</summary>
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        TimeoutError = -1,
        InternalError = -2,
        AuthenticationError = -3,
        BadInputError = -4
    }

    /// <summary>How two copies of a saved game would be merged; there is only one copy here.</summary>
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged,
        UseMostRecentlySaved
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    /// <summary>The metadata changes that go with a commit; nothing reads a description, so none is kept.</summary>
    public struct SavedGameMetadataUpdate
    {
        public struct Builder
        {
            public Builder WithUpdatedDescription(string description)
            {
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    public interface ISavedGameClient
    {
        /// <summary>Opens the saved game NAME, making an empty one if there is none yet.</summary>
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>Reads an open game's data: an empty array for a game never written.</summary>
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>Writes an open game's data and closes it; the callback gets the new, closed metadata.</summary>
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    /// <summary>The saved-game files of the device's player.</summary>
    internal class SavedGameClient : ISavedGameClient
    {
        private const string FolderName = "savedgames";

        private readonly PlayGamesPlatform platform;

        private class Metadata : ISavedGameMetadata
        {
            /// <summary>True from the open until the commit; only an open game can be read or written.</summary>
            public bool IsOpen { get; set; }

            public string Filename { get; set; }
        }

        /// <summary>What one file holds: the data in base64.</summary>
        private class SavedGameFile
        {
            public string data = "";
        }

        public SavedGameClient(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            SavedGameRequestStatus status = Check(filename);
            if (status != SavedGameRequestStatus.Success)
            {
                UnityEngine.Engine.NextFrame(() => callback(status, null));
                return;
            }
            Metadata metadata = new Metadata
            {
                IsOpen = true,
                Filename = filename
            };
            UnityEngine.Engine.NextFrame(() => callback(status, metadata));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (completedCallback == null)
            {
                throw new ArgumentNullException("completedCallback");
            }
            SavedGameRequestStatus status = CheckOpen(metadata);
            if (status != SavedGameRequestStatus.Success)
            {
                completedCallback(status, null);
                return;
            }
            byte[] data = Convert.FromBase64String(Read(metadata.Filename).data);
            completedCallback(status, data);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            SavedGameRequestStatus status = CheckOpen(metadata);
            if (status == SavedGameRequestStatus.Success && updatedBinaryData == null)
            {
                status = SavedGameRequestStatus.BadInputError;
            }
            if (status != SavedGameRequestStatus.Success)
            {
                UnityEngine.Engine.NextFrame(() => callback(status, null));
                return;
            }
            SavedGameFile file = new SavedGameFile { data = Convert.ToBase64String(updatedBinaryData) };
            string path = FilePath(metadata.Filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonMapper.ToJson(file));

            // The committed game is closed; a new write needs a new open.
            ((Metadata)metadata).IsOpen = false;
            Metadata written = new Metadata
            {
                IsOpen = false,
                Filename = metadata.Filename
            };
            UnityEngine.Engine.NextFrame(() => callback(status, written));
        }

        // A name must be a plain file name, and the player must be signed in.
        private SavedGameRequestStatus Check(string filename)
        {
            if (!platform.IsAuthenticated())
            {
                return SavedGameRequestStatus.AuthenticationError;
            }
            if (string.IsNullOrEmpty(filename) || filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                || filename == "." || filename == "..")
            {
                return SavedGameRequestStatus.BadInputError;
            }
            return SavedGameRequestStatus.Success;
        }

        private SavedGameRequestStatus CheckOpen(ISavedGameMetadata metadata)
        {
            if (!platform.IsAuthenticated())
            {
                return SavedGameRequestStatus.AuthenticationError;
            }
            Metadata own = metadata as Metadata;
            if (own == null || !own.IsOpen)
            {
                return SavedGameRequestStatus.BadInputError;
            }
            return SavedGameRequestStatus.Success;
        }

        private static string FilePath(string filename)
        {
            return Path.Combine(Path.GetFullPath(Application.persistentDataPath ?? "."), FolderName, filename + ".json");
        }

        // A game never written reads as an empty one.
        private static SavedGameFile Read(string filename)
        {
            string path = FilePath(filename);
            if (!File.Exists(path))
            {
                return new SavedGameFile();
            }
            return JsonMapper.ToObject<SavedGameFile>(File.ReadAllText(path)) ?? new SavedGameFile();
        }
    }
}
