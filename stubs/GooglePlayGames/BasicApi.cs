// Stand-in for the Google Play Games plugin's BasicApi: the client configuration and the saved-game client
// (saved games kept in memory, by file name).
using System;

namespace GooglePlayGames.BasicApi
{
	public enum DataSource
	{
		ReadCacheOrNetwork
	}

	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames()
			{
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus
	{
		Success = 1,
		AuthenticationError = -3
	}

	public enum ConflictResolutionStrategy
	{
		UseOriginal
	}

	public interface ISavedGameMetadata { }

	class SavedGameMetadata : ISavedGameMetadata
	{
		internal byte[] data = new byte[0];
	}

	public struct SavedGameMetadataUpdate
	{
		public class Builder
		{
			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
			{
				return this;
			}

			public Builder WithUpdatedDescription(string newDescription)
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
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	class SavedGameClient : ISavedGameClient
	{
		readonly PlayGamesPlatform platform;

		internal SavedGameClient(PlayGamesPlatform platform)
		{
			this.platform = platform;
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!platform.signedIn)
			{
				callback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			SavedGameMetadata game;
			if (!platform.savedGames.TryGetValue(filename, out game))
				platform.savedGames[filename] = game = new SavedGameMetadata();
			callback(SavedGameRequestStatus.Success, game);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			SavedGameMetadata game = (SavedGameMetadata)metadata;
			game.data = updatedBinaryData;
			callback(SavedGameRequestStatus.Success, game);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			completedCallback(SavedGameRequestStatus.Success, ((SavedGameMetadata)metadata).data);
		}
	}
}
