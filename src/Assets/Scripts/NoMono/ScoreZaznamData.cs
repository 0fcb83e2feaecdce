/*
 * Holds one high-score entry: a nickname, a score and a rank. CompareTo orders entries by
 * descending score, and ToString writes the "nickname;score" line that ScoreMng reads back.
 */
using System;

namespace Assets.Scripts.NoMono
{
    public class ScoreZaznamData : IComparable
    {
        private int _poradi;
        private string _prezdivka;
        private int _score;

        public ScoreZaznamData(int score)
        {
            _score = score;
        }

        /// <summary>
        /// The rank is assigned by ScoreMng.SeradScoreList after sorting and is not saved to the
        /// file.
        /// </summary>
        public int Poradi
        {
            get => _poradi;
            set => _poradi = value;
        }
        public string Prezdivka
        {
            get => _prezdivka;
            set => _prezdivka = value;
        }
        public int Score => _score;

        /// <summary>
        /// Reversed comparison: a higher score sorts first, so List.Sort gives a descending table.
        /// </summary>
        public int CompareTo(object obj)
        {
            if((obj as ScoreZaznamData).Score > Score)
                return 1;
            if((obj as ScoreZaznamData).Score < Score)
                return -1;
            return 0;
        }

        public override string ToString()
        {
            return string.Format("{0};{1}", Prezdivka, Score);
        }
    }
}
