/*
 * Declares saved game contracts: a client opens files with automatic or manual conflict
 * resolution, reads and commits binary data, lists and deletes saves and shows a selection UI.
 * Results come back through callbacks carrying status enums. Under manual resolution, the conflict
 * callback receives both versions' metadata and data.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame {
	/// <summary>
	/// The handler settles a conflict by passing one of the two metadata objects to
	/// resolver.ChooseMetadata.
	/// </summary>
	public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);

	public enum ConflictResolutionStrategy {
		UseLongestPlaytime = 0,
		UseOriginal = 1,
		UseUnmerged = 2
	}

	public interface IConflictResolver {
		void ChooseMetadata(ISavedGameMetadata chosenMetadata);
	}

	public interface ISavedGameClient {
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);
		void Delete(ISavedGameMetadata metadata);
	}

	public interface ISavedGameMetadata {
		bool IsOpen { get; }
		string Filename { get; }
		string Description { get; }
		string CoverImageURL { get; }
		TimeSpan TotalTimePlayed { get; }
		DateTime LastModifiedTimestamp { get; }
	}

	/// <summary>
	/// Success is the only positive value and every failure is negative, so a sign test separates
	/// them.
	/// </summary>
	public enum SavedGameRequestStatus {
		Success = 1,
		TimeoutError = -1,
		InternalError = -2,
		AuthenticationError = -3,
		BadInputError = -4
	}

	/// <summary>
	/// A closed UI is positive 2, so a positive value alone does not mean a save was selected.
	/// </summary>
	public enum SelectUIStatus {
		SavedGameSelected = 1,
		UserClosedUI = 2,
		InternalError = -1,
		TimeoutError = -2,
		AuthenticationError = -3,
		BadInputError = -4
	}
}
