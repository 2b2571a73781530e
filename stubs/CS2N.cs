// Stand-in for the online competition service: a signed-in session that keeps the best score sent
// for each competition in memory for the run. An empty competition id is refused.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CS2N : Session
{
	const string submissionPage = "https://competitions.invalid/submit/";
	readonly Dictionary<string, float> best = new Dictionary<string, float>();

	public override bool IsOnline() { return true; }

	public void GetCompetitionScore(string id, Action<float?> onScore, Action<string> onError)
	{
		if (string.IsNullOrEmpty(id))
			onError("not found");
		else
			onScore(best.TryGetValue(id, out float score) ? score : (float?)null);
	}

	public void SendCompetitionScore(string id, float score, Action<float> onHighScore, Action<string> onError)
	{
		if (string.IsNullOrEmpty(id))
		{
			onError("not found");
			return;
		}
		best[id] = best.TryGetValue(id, out float old) ? Math.Max(old, score) : score;
		onHighScore(best[id]);
	}

	public void OpenCompetitionSubmissionPage(string id) { Application.OpenURL(submissionPage + id); }
}
