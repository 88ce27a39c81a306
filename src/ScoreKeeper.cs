/*
 * Keeps the running score of one round, draws short-lived score popups, and keeps a list of
 * finished round scores with their count, best and rounded average. Scoring events change m_Score,
 * and every event except PatternFinish queues a popup through AddFeedback. OnGUI draws each popup
 * every frame and drops it once its time has passed. ResetScore starts a round and recomputes the
 * maximum reachable score from the palette and pattern. FinalizeScore appends the round to
 * m_Scores, and SaveScores and LoadScores move that list through a stream as a count followed by
 * 32-bit ints. Start creates both lists, so it must run before any other member is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class ScoreKeeper : MonoBehaviour
{

    /// <summary>
    /// One popup: scoreValue picks the texture, the times drive the fade, and the positions drive
    /// the drift.
    /// </summary>
    struct ScoreFeedbackInfo
    {
        public int scoreValue;
        public float startTime;
        public float endTime;
        public Vector2 startPos;
        public Vector2 endPos;
    }

    /// <summary>
    /// Seconds a popup lives, and also the divisor that maps elapsed time onto 0..1 in OnGUI.
    /// </summary>
    public float SCORE_DURATION = 3;


    List<ScoreFeedbackInfo> m_ScoreFeedbacks;
    public List<int> m_Scores;
    public int m_Score = 0;
    public int m_NumSeq = 0;
    public int m_LastSelectedID = -1;
    public int m_MaximumScore = 0;
    public int m_BestScore = 0;
    public int m_AverageScore = 0;
    public int m_NumTimesScored = 0;


    // Use this for initialization
    void Start()
    {
        m_ScoreFeedbacks = new List<ScoreFeedbackInfo>();
        m_Scores = new List<int>();

    }

    void OnGUI()
    {
        if (m_ScoreFeedbacks.Count == 0)
            return;

        // Popup side is 10% of screen width; at 800 px wide that is an 80 px square centred on
        // pos.
        int size = (int)(Screen.width * 0.10f);
        // Walks backwards so that RemoveAt does not shift entries the loop has not reached yet.
        for (int i = m_ScoreFeedbacks.Count - 1; i >= 0; i--)
        {
            if (m_ScoreFeedbacks[i].endTime < Time.time)
            {
                m_ScoreFeedbacks.RemoveAt(i);
            }
            else
            {
                // t runs from 0 to 1 over the lifetime; 1.5 s into a 3 s popup gives t = 0.5,
                // alpha 0.5, and a point halfway to endPos.
                float t = (Time.time - m_ScoreFeedbacks[i].startTime) / SCORE_DURATION;
                GUI.color = new Color(1, 1, 1, 1 - t);

                Vector2 pos = m_ScoreFeedbacks[i].startPos + t * (m_ScoreFeedbacks[i].endPos - m_ScoreFeedbacks[i].startPos);

                Rect rect = new Rect(pos.x - (size / 2), pos.y - (size / 2), size, size);

                // The cases cover every value the scoring events queue: -5, 10 to 30 in steps of
                // 5. Any other value would draw nothing.
                switch (m_ScoreFeedbacks[i].scoreValue)
                {
                    case -5:
                        GUI.DrawTexture(rect, (Texture2D)Resources.Load("PatternRendering/minus5"));
                        break;
                    case 10:
                        GUI.DrawTexture(rect, (Texture2D)Resources.Load("PatternRendering/plus10"));
                        break;
                    case 15:
                        GUI.DrawTexture(rect, (Texture2D)Resources.Load("PatternRendering/plus15"));
                        break;
                    case 20:
                        GUI.DrawTexture(rect, (Texture2D)Resources.Load("PatternRendering/plus20"));
                        break;
                    case 25:
                        GUI.DrawTexture(rect, (Texture2D)Resources.Load("PatternRendering/plus25"));
                        break;
                    case 30:
                        GUI.DrawTexture(rect, (Texture2D)Resources.Load("PatternRendering/plus30"));
                        break;
                }
            }

        }

    }


    public int GetScore()
    {
        return m_Score;
    }
    public string GetScoreString()
    {
        return m_Score.ToString();
    }

    public void PaintPiece(int palID)
    {

        int points;
        // Painting with the same palette id again extends a streak. The first paint scores 10,
        // then repeats give 15, 20, 25, 30, and 30 from then on, because 10 + 5·5 = 35 is capped
        // at 30.
        if (m_LastSelectedID == palID)
        {
            m_NumSeq++;
            points = Math.Min(10 + m_NumSeq * 5, 30);
        }


        else
        {
            m_NumSeq = 0;
            points = 10;
        }

        AddFeedback(points);
        m_Score += points;
        m_LastSelectedID = palID;
    }

    public void FinishColor()
    {
        m_Score += 10;
        AddFeedback(10);
    }

    public void SmallPiece()
    {
        m_Score += 25;
        AddFeedback(25);
    }

    /// <summary>
    /// Resetting the last id to -1 breaks the streak, so the next paint scores 10.
    /// </summary>
    public void Miss()
    {
        m_Score -= 5;
        m_LastSelectedID = -1;
        m_NumSeq = 0;
        AddFeedback(-5);
    }

    /// <summary>
    /// Adds 50 with no popup.
    /// </summary>
    public void PatternFinish()
    {
        m_Score += 50;
    }

    void AddFeedback(int scoreValue)
    {
        ScoreFeedbackInfo fb = new ScoreFeedbackInfo();

        fb.startTime = Time.time;
        fb.endTime = Time.time + SCORE_DURATION;

        // Flips y against Screen.height, because GUI rectangles measure y from the top of the
        // screen.
        fb.startPos = new Vector2(Game.Instance.m_PaintSceneInput.m_ButtonDownPosition.x,
    Screen.height - Game.Instance.m_PaintSceneInput.m_ButtonDownPosition.y);

        float angle = 2 * Mathf.PI * UnityEngine.Random.value;
        float radius = Screen.width * 0.25f;

        // The popup drifts toward a random point on a circle whose radius is a quarter of the
        // screen width.
        fb.endPos = fb.startPos + new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius); ;
        fb.scoreValue = scoreValue;

        m_ScoreFeedbacks.Add(fb);
    }

    /// <summary>
    /// Sums 10 per palette color, 50 for the pattern, a bonus per color based on its piece count,
    /// and 25 per small piece.
    /// </summary>
    void ComputeMaxScore()
    {
        m_MaximumScore = 0;

        // points for all colors
        m_MaximumScore += Game.Instance.m_PaletteController.GetNumColors() * 10;

        // points for completing pattern
        m_MaximumScore += 50;

        // points for pieces
        for (int i = 0; i < Game.Instance.m_PaletteController.GetNumColors(); i++)
        {
            // A color with 3 pieces adds 45 and one with 5 adds 100 (10 + 25 + 10 + 25 + 30). Each
            // piece past the fourth adds another 30.
            int numPieces = Pattern.Instance.GetNumPiecesWithPaletteID(i);
            switch (numPieces)
            {
                case 0:
                    break;
                case 1:
                    m_MaximumScore += 10;
                    break;
                case 2:
                    m_MaximumScore += 25;
                    break;
                case 3:
                    m_MaximumScore += 10 + 25 + 10;
                    break;
                case 4:
                    m_MaximumScore += 10 + 25 + 10 + 25;
                    break;
                default:
                    m_MaximumScore += 10 + 25 + 10 + 25 + (numPieces - 4) * 30;
                    break;
            }
        }

        int nSmallPieces = Pattern.Instance.GetNumSmallPieces();
        m_MaximumScore += 25 * nSmallPieces;


    }


    /// <summary>
    /// Each call appends, so calling this twice in one round records that round twice.
    /// </summary>
    public void FinalizeScore()
    {
        m_Scores.Add(m_Score);
        ComputeScoreStats();
    }

    public void SaveScores(FileStream fileStream)
    {
        // Layout: a 4-byte count, then 4 bytes per score, in BitConverter's platform byte order.
        // LoadScores reads this same layout.
        Byte[] sizeData = BitConverter.GetBytes(m_Scores.Count);
        fileStream.Write(sizeData, 0, sizeData.GetLength(0));

        for (int i = 0; i < m_Scores.Count; i++)
        {
            sizeData = BitConverter.GetBytes(m_Scores[i]);
            fileStream.Write(sizeData, 0, sizeData.GetLength(0));
        }

    }

    private void ComputeScoreStats()
    {

        if (m_Scores.Count == 0)
        {
            m_NumTimesScored = 0;
            m_AverageScore = 0;
            m_BestScore = 0;
            return;
        }


        m_NumTimesScored = m_Scores.Count;
        // Seeding the maximum with the first score keeps the result right when every score is
        // negative.
        m_BestScore = m_Scores[0];
        int sum = 0;
        foreach (int score in m_Scores)
        {
            m_BestScore = Math.Max(m_BestScore, score);
            sum += score;
        }

        // Rounds half up, negative averages too: 7/2 = 3.5 gives 4, -7/2 = -3.5 gives -3.
        m_AverageScore = (int)Math.Floor(0.5f + (float)sum / (float)m_NumTimesScored);
    }

    public void ResetScores()
    {
        m_Scores.Clear();
        ComputeScoreStats();
    }


    /// <summary>
    /// Starts a new round. Queued popups and the m_Scores history are left as they are.
    /// </summary>
    public void ResetScore()
    {
        m_Score = 0;
        m_NumSeq = 0;
        m_LastSelectedID = -1;

        ComputeMaxScore();
    }

    /// <summary>
    /// Appends to m_Scores instead of replacing it, so the stats cover the old and loaded scores
    /// together. If the stream ends early, ReadBytes returns fewer than 4 bytes and
    /// BitConverter.ToInt32 throws.
    /// </summary>
    public void LoadScores(BinaryReader br)
    {

        int size = BitConverter.ToInt32(br.ReadBytes(4), 0);

        for (int i = 0; i < size; i++)
        {
            int score = BitConverter.ToInt32(br.ReadBytes(4), 0);
            m_Scores.Add(score);
        }

        ComputeScoreStats();
    }
}
