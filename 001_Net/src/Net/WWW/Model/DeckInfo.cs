/*
 * Deck data with a two-step change pattern: a candidate value waits in a non-serialized field and
 * only becomes real when applied. DeckInfo stages new slot data, and ApplyCandidate swaps it in
 * once. DeckInfoListModel stages a deck number, and ApplyCurrentUsingDeck reports whether it
 * changed. DeckUpdateRequestModel lists ids to remove and ids to add.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Net.WWW.Model
{
    [Serializable]
    public class DeckInfo
    {
        public int DeckNo;
        public List<int> MonsterIds;
        public Dictionary<int, int> SlotData;

        [NonSerialized]
        private Dictionary<int, int> _candidateSlotData;

        public int SummonerId
        {
            get
            {
                // Reads slot key 1 and throws KeyNotFoundException if the slot map lacks that key.
                return SlotData[1];
            }
        }

        public void SetCandidateMonsterIds(Dictionary<int, int> candidates) {
            _candidateSlotData = candidates;
        }
        
        /// <summary>
        /// Clears the candidate after applying it, so a second call without a new candidate leaves
        /// SlotData unchanged.
        /// </summary>
        public void ApplyCandidate() {
            if (_candidateSlotData != null) {
                SlotData = _candidateSlotData;
                _candidateSlotData = null;
            }
        }
    }

    [Serializable]
    public class DeckInfoListModel
    {
        public int CurrentUsingDeck;
        public List<DeckInfo> DeckList = new List<DeckInfo>();

        [NonSerialized]
        private int _candidateUsingDeckNo;

        public DeckInfo GetDeckInfo(int deckNo)
        {
            // Deck numbers are 1-based: deck 1 is DeckList[0]. A number of 0, or one above the
            // list count, throws.
            return DeckList[deckNo - 1];
        }

        public DeckInfo GetCurrentDeckInfo() {
            return DeckList[CurrentUsingDeck - 1];
        }

        public void SetCandidateDeckNo(int candidate) {
            _candidateUsingDeckNo = candidate;
        }

        public bool ApplyCurrentUsingDeck() {
            // Returns false when the staged number equals the current one, so callers can skip
            // work when nothing changed.
            if (_candidateUsingDeckNo == CurrentUsingDeck) {
                return false;
            }

            CurrentUsingDeck = _candidateUsingDeckNo;
            return true;
        }
    }

    [Serializable]
    public class DeckUpdateRequestModel
    {
        public List<int> RemoveList;
        public List<int> AddList;
    }
}
