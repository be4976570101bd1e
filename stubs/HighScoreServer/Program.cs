// Stand-in for the game's score server (postScore.php, cronHighscores.php, getnewrecord.php): scores kept in memory.
using System.Collections.Concurrent;

namespace HighScoreServer
{
	public static class Program
	{
		const string Root = "/HighScore/nitrocarracing/";

		public static void Main(string[] args) { Create(args).Run(); }

		/// <summary>Start with --urls http://127.0.0.1:PORT.</summary>
		public static WebApplication Create(string[] args)
		{
			var app = WebApplication.CreateBuilder(args).Build();
			var best = new ConcurrentDictionary<string, (string name, int score)>();

			// Keeps each uid's name and best score.
			app.MapPost(Root + "postScore.php", async (HttpRequest request) =>
			{
				var form = await request.ReadFormAsync();
				int score = int.Parse(form["score"]);
				best.AddOrUpdate(form["uid"], (form["name"], score), (_, old) => (form["name"], Math.Max(old.score, score)));
				return "done";
			});
			app.MapPost(Root + "cronHighscores.php", () => "done");
			// The five best as name$score$rank$uid, rank 1 first; what "val" asks for is not known, so it is not read.
			app.MapPost(Root + "getnewrecord.php", () => string.Join("\n", best.OrderByDescending(p => p.Value.score).Take(5)
				.Select((p, i) => p.Value.name + "$" + p.Value.score + "$" + (i + 1) + "$" + p.Key)));
			return app;
		}
	}
}
