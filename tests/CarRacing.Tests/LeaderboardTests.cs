/*
 * Drives both leaderboards, the one shown at game over and the one opened from the menu, against
 * real HTTP apps started inside the test process. Serve starts an app on a loopback port and sets
 * http_proxy to it. The game's WWW hands that setting to its handler, so every post the game makes
 * lands on that app, whatever host its URL names. Scores are seeded with direct posts, then Open,
 * Race and Crash bring the game to game over, and Host.Run gives frames for the requests to finish
 * before the labels are read. Dispose stops the apps and clears http_proxy, so the next test
 * starts with no server in the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Host = UnityEngine.Host;
using UnityEngine;
using Xunit;

namespace CarRacing.Tests
{
	/// <summary>Both leaderboards against the score server stand-in, reached through the http_proxy setting.</summary>
	public class LeaderboardTests : GameTest
	{
		/// <summary>
		/// Every app Serve starts, kept so that Dispose can stop each one.
		/// </summary>
		readonly List<WebApplication> servers = new List<WebApplication>();

		public override void Dispose()
		{
			// Waiting on each stop keeps the port from still being held while the next test runs,
			// and the variable must be cleared because it is process-wide and WWW reads it on
			// every post.
			foreach (var app in servers) app.StopAsync().Wait();
			Environment.SetEnvironmentVariable("http_proxy", null);
			base.Dispose();
		}

		static string FreeUrl()
		{
			// Port 0 lets the system pick a free port. The listener is stopped at once, so the URL
			// names a port with nothing listening until an app binds it, which the ServerDown test
			// relies on.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return "http://127.0.0.1:" + port;
		}

		/// <summary>Starts the app on a free loopback port and points the game at it.</summary>
		string Serve(Func<string[], WebApplication> create, Action<WebApplication> map = null)
		{
			string url = FreeUrl();
			// The --urls argument makes the app listen on exactly this address.
			var app = create(new[] { "--urls", url });
			// Routes are mapped here, before Start, because an app takes its routes when it
			// starts.
			if (map != null) map(app);
			app.Start();
			servers.Add(app);
			// From here on the game's posts go to this app, and Dispose clears the setting again.
			Environment.SetEnvironmentVariable("http_proxy", url);
			return url;
		}

		static void Post(string server, string uid, string name, int score)
		{
			var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "uid", uid }, { "score", score.ToString() }, { "name", name } });
			// UseProxy = false keeps this seeding request off http_proxy, and
			// EnsureSuccessStatusCode fails the test at once if the seed is refused.
			using (var client = new HttpClient(new HttpClientHandler { UseProxy = false })) client.PostAsync(server + "/HighScore/nitrocarracing/postScore.php", form).Result.EnsureSuccessStatusCode();
		}

		static string[] Column(string board, string column)
		{
			// Reads one column of rows 0 to 4, for example
			// "GameOverPannel/GlobalLeaderBoardHUD/Row2/Name".
			return Enumerable.Range(0, 5).Select(i => Text(board + "/GlobalLeaderBoardHUD/Row" + i + "/" + column)).ToArray();
		}

		static bool Yellow(string board, int row)
		{
			// The yellow name marks the player's own row.
			return Get<UILabel>(board + "/GlobalLeaderBoardHUD/Row" + row + "/Name").color.Equals(Color.yellow);
		}

		static void Crash()
		{
			// The first traffic car is put 0.5 ahead of the player in the same lane, and 1.6 s of
			// frames let the hit and the game over happen. Race(false) left collisions on for
			// this.
			Spawn(Road.EnemyCars[0], 0, 0.5f);
			Host.Run(1.6f);
		}

		[Fact]
		public void GameOver_AsksTheNameOnce_PostsANewBest_ShowsTheTopFiveWithThePlayerHighlighted()
		{
			string server = Serve(HighScoreServer.Program.Create);
			// Ann at 100000 and Bob at 5 bracket any score a short race gives, so Alice must land
			// in the middle as #2.
			Post(server, "u1", "Ann", 100000);
			Post(server, "u2", "Bob", 5);
			Open();
			Race(false);
			Host.Run(3);
			Crash();
			Assert.True(Go("GameOverPannel/EnterYourNameHUD").active);
			Assert.False(Go("GameOverPannel/GlobalLeaderBoardHUD").active);
			// The score is read before submitting, to compare with what the prefs and the server
			// keep.
			int score = (int)Get<ScoreManager>("GameManager").score;
			Do("type YourNameLabel Alice");
			Do("send GameOverPannel OnSubmitButton");
			Assert.Equal(score, PlayerPrefs.GetInt("HighScoreNew"));
			Assert.True(Go("NewRecordLabel").active);
			// The post and the fetch need frames to complete before the rows fill and the loading
			// sprite hides.
			Host.Run(5);
			Assert.Equal(new[] { "Ann", "Alice", "Bob", "", "" }, Column("GameOverPannel", "Name"));
			Assert.Equal(new[] { "#1", "#2", "#3", "", "" }, Column("GameOverPannel", "Rank"));
			Assert.Equal(score.ToString(), Column("GameOverPannel", "Score")[1]);
			Assert.True(Yellow("GameOverPannel", 1));
			Assert.False(Yellow("GameOverPannel", 0));
			Assert.False(Go("GameOverPannel/Loading").active);

			// A second race ended at once scores lower, so the name is not asked again, no new
			// record shows, and the server row keeps the first score.
			Open();
			Race(false);
			Crash();
			Assert.False(Go("GameOverPannel/EnterYourNameHUD").active);
			Assert.True(Go("GameOverPannel/GlobalLeaderBoardHUD").active);
			Assert.False(Go("NewRecordLabel").active);
			Assert.Equal(score, PlayerPrefs.GetInt("HighScoreNew"));
			Host.Run(5);
			Assert.Equal(score.ToString(), Column("GameOverPannel", "Score")[1]);
		}

		[Fact]
		public void GameOver_Offline_ShowsOnlyTheConnectionFailure()
		{
			Host.Reachability = NetworkReachability.NotReachable;
			Open();
			Race(false);
			Crash();
			Assert.True(Go("GameOverConnectionFailure").active);
			Assert.False(Go("GameOverPannel/EnterYourNameHUD").active);
			Assert.False(Go("GameOverPannel/GlobalLeaderBoardHUD").active);
			Assert.False(Go("GameOverPannel/Loading").active);
		}

		[Fact]
		public void GameOver_ServerDown_PrintsThePostErrorKeepsTheRowsAndHidesTheLoadingSprite()
		{
			// A free port with nothing listening makes the post fail with a connection error. The
			// two prefs mark a name as already given, as Answer also does, so game over posts
			// without asking.
			Environment.SetEnvironmentVariable("http_proxy", FreeUrl());
			PlayerPrefs.SetInt("name", 1);
			PlayerPrefs.SetString("username", "Alice");
			Open();
			Race(false);
			Host.Run(1);
			Crash();
			Host.Run(5);
			Assert.Contains(Host.Output, l => l.StartsWith("There was an error posting the high score: "));
			Assert.Equal(new[] { "", "", "", "", "" }, Column("GameOverPannel", "Name"));
			Assert.False(Go("GameOverPannel/Loading").active);
		}

		[Fact]
		public void MenuLeaderboard_AsksTheNameOnce_ThenShowsTheTopFiveOnItsOwnLabels()
		{
			// UUID "me" matches Bob's uid, so Bob's row is the player's, and 500 over 300 puts it
			// first.
			string server = Serve(HighScoreServer.Program.Create);
			PlayerPrefs.SetString("UUID", "me");
			Post(server, "me", "Bob", 500);
			Post(server, "u1", "Ann", 300);
			Open();
			Do("send ClickManager LeaderBoardButtonOnClick");
			Assert.True(Go("LeaderBoardHUD/EnterYourNameHUD").active);
			Do("type PlayerNameLabel Bob");
			Do("send LeaderBoardHUD SubButtonClicked");
			Assert.Equal("Bob", PlayerPrefs.GetString("username"));
			Host.Run(3);
			Assert.Equal(new[] { "Bob", "Ann", "", "", "" }, Column("LeaderBoardHUD", "Name"));
			Assert.True(Yellow("LeaderBoardHUD", 0));
			Assert.False(Yellow("LeaderBoardHUD", 1));
			// The menu fetch fills only the menu board, so the game-over board keeps its blank
			// rows.
			Assert.Equal(new[] { "", "", "", "", "" }, Column("GameOverPannel", "Name"));

			// The name is kept from the first run, so the board opens at once and one second is
			// enough for the fetch.
			Open();
			Do("send ClickManager LeaderBoardButtonOnClick");
			Assert.False(Go("LeaderBoardHUD/EnterYourNameHUD").active);
			Host.Run(1);
			Assert.Equal("#2", Column("LeaderBoardHUD", "Rank")[1]);
			Assert.False(Go("LeaderBoardHUD/Loading").active);
		}

		[Fact]
		public void MenuLeaderboard_Offline_ShowsOnlyTheConnectionFailure()
		{
			Host.Reachability = NetworkReachability.NotReachable;
			Open();
			Do("send ClickManager LeaderBoardButtonOnClick");
			Assert.True(Go("LeaderBoardConnectionFailure").active);
			Assert.False(Go("LeaderBoardHUD/EnterYourNameHUD").active);
			Assert.False(Go("LeaderBoardHUD/GlobalLeaderBoardHUD").active);
		}

		/// <summary>
		/// A bare app answers every post: the canned records for paths ending in getnewrecord.php
		/// and "done" for any other.
		/// </summary>
		void Answer(string records)
		{
			PlayerPrefs.SetString("UUID", "me");
			PlayerPrefs.SetInt("name", 1);
			Serve(args => WebApplication.CreateBuilder(args).Build(),
				app => app.MapPost("/{**path}", (string path) => path.EndsWith("getnewrecord.php") ? records : "done"));
			Open();
			Do("send ClickManager LeaderBoardButtonOnClick");
			Host.Run(1);
		}

		[Fact]
		public void LeaderboardParsing_SkipsShortLines_KeepsFive_CutsLongNames_HighlightsThePlayer()
		{
			// "short$7$9" has three fields and is skipped, the extra fifth field of the c line is
			// ignored, and f is dropped once five rows are filled. The twenty b's are cut to
			// fourteen plus "..", and the b line carries uid "me", so row 1 is yellow.
			Answer("a$1$1$u1\nshort$7$9\nbbbbbbbbbbbbbbbbbbbb$2$2$me\nc$3$3$u3$extra\nd$4$4$u4\ne$5$5$u5\nf$6$6$u6");
			Assert.Equal(new[] { "a", "bbbbbbbbbbbbbb..", "c", "d", "e" }, Column("LeaderBoardHUD", "Name"));
			Assert.Equal(new[] { "#1", "#2", "#3", "#4", "#5" }, Column("LeaderBoardHUD", "Rank"));
			Assert.True(Yellow("LeaderBoardHUD", 1));
			Assert.False(Yellow("LeaderBoardHUD", 0));
		}

		[Fact]
		public void LeaderboardParsing_AnEmptyAnswerLeavesTheRows_HidesTheLoadingSprite_HighlightsNoRow()
		{
			// With no lines there is nothing to fill or highlight, yet the loading sprite must
			// still hide.
			Answer("");
			Assert.Equal(new[] { "", "", "", "", "" }, Column("LeaderBoardHUD", "Name"));
			Assert.False(Go("LeaderBoardHUD/Loading").active);
			Assert.False(Yellow("LeaderBoardHUD", 1));
		}
	}
}
