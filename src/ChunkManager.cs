/*
 * Chooses the next chunk to play. In normal play it steps the difficulty up from 1 to at most 5
 * and returns a random chunk of that difficulty from MappingModel. In development mode it returns
 * the session's development chunk instead. The counters live on the instance, so difficulty only
 * climbs if the same manager is reused across calls.
 */
using UnityEngine;
using System.Collections;
using System;

public class ChunkManager {

	private int _numChunksAtCurrentDifficulty = 0;
	private int _currentChunkDifficulty = 1;
	private int _numChunksPerDifficulty = 1;

	public ChunkVO getNextChunk() {
		ChunkVO vo;

		if( SessionModel.Instance.developmentMode == false ) {

			// The counter holds the chunks served at the current difficulty, so each difficulty
			// is served _numChunksPerDifficulty times: with two, calls go 1,1,2,2,3,...; at 5
			// it stays.
			if (_numChunksAtCurrentDifficulty < _numChunksPerDifficulty)
				_numChunksAtCurrentDifficulty++;
			else {
				// With the default of one chunk per difficulty, the counter starts at 0, so
				// successive calls serve difficulties 1, 2, 3, 4, 5, 5 and so on.
				_numChunksAtCurrentDifficulty = 1;
				
				if (_currentChunkDifficulty < 5)
					_currentChunkDifficulty++;
			}

			vo = getRandomChunkOfDifficulty(_currentChunkDifficulty);
		}
		else {
			vo = SessionModel.Instance.developmentChunk;
		}

		return vo;
	}
	
	/// <summary>
	/// Linear search that returns the first chunk whose id matches, or null when none does.
	/// </summary>
	public ChunkVO getNextChunkByID(int id) {
		ChunkVO vo = null;
		int numChunks = MappingModel.Instance.Chunks.Length;
		
		for (int i=0; i<numChunks; i++ ) {

			if( MappingModel.Instance.Chunks[i].id == id ) {
				vo = MappingModel.Instance.Chunks[i];
				return vo;
			}
		}
		return vo;
	}
	
	public ChunkVO getRandomChunkOfDifficulty(int difficulty) {

		ArrayList chunkList = new ArrayList();
		int numChunks = MappingModel.Instance.Chunks.Length;
		
		for (int i=0; i<numChunks; i++ ) {
			if( MappingModel.Instance.Chunks[i].difficulty == difficulty ) {
				chunkList.Add(MappingModel.Instance.Chunks[i]);
			}
		}

		ChunkVO selectedChunk;
		if( chunkList.Count > 0) {
			// Random.Range with int arguments excludes the upper bound, so the index stays within
			// 0 to Count-1.
			selectedChunk = (ChunkVO) chunkList[UnityEngine.Random.Range(0,chunkList.Count)];
		}
		else {
			// When no chunk has this difficulty, the first chunk is used; an empty chunk array
			// makes this index fail.
			selectedChunk = MappingModel.Instance.Chunks[0];
		}
		
		return selectedChunk;
	}
}
