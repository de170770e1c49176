/*
 * Plays the example's scene with clicks and game time, then checks cameras, texts, marks, wall
 * screens and the best scores kept in PlayerPrefs. Each test builds a fresh scene through Open and
 * points PlayerPrefs at a temporary file of its own, which Dispose deletes afterwards. The engine
 * lists and PlayerPrefs are static, so the tests run one at a time. The helpers read state through
 * GameObject.Find, which sees only active objects, so an Assert.Null on Find means the object is
 * hidden.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's stand-in keeps one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's own layout with clicks and game time, as a player would.
public class GameTests : IDisposable
{
	/// <summary>
	/// Path.GetTempFileName creates an empty file. xUnit builds a new instance for every test, so
	/// each test gets its own file.
	/// </summary>
	private readonly string prefs = Path.GetTempFileName();

	public GameTests()
	{
		// PlayerPrefs reads this variable on every Load and Save, so setting it here sends both to
		// the temporary file.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	// Opens the game on its first frame, with the PlayerPrefs kept by an earlier run.
	private void Open(string kept = "")
	{
		// The file has to be written before Build, because Engine.Load reads it there. An empty
		// string leaves every key reading 0.
		File.WriteAllText(prefs, kept);
		Scene.Build();
		// One frame runs every due Start, which is the state a player sees when the game opens.
		Scene.Run(Scene.Frame);
	}

	private static void Play()
	{
		Assert.True(Scene.Click("Bouton_Play"));
	}

	// As the earlier rounds' end leaves the wall.
	private static void AfterRounds(int eteints)
	{
		// The tests expect the final score to equal this count. For example, 40 ends as "40 000 €"
		// and as a best score of 40.
		Mur().nb_eteint = eteints;
		Mur().random = 2;
	}

	private static void AnswerWrong()
	{
		// reponse % 3 + 1 maps 1 to 2, 2 to 3 and 3 to 1, which is always a wrong answer. The 6 s
		// that follow cover both the mark at 4 s and the question hiding at 6 s.
		Scene.Click("Reponse" + (PlayerPrefs.GetInt("reponse") % 3 + 1));
		Scene.Run(6f);
	}

	private static void RunUntil(Func<bool> done, float limit)
	{
		// Steps one frame at a time until the condition holds, so a limit of 120 allows about 6000
		// frames. The final assert turns a timeout into a failure.
		for (float time = 0f; time < limit && !done(); time += Scene.Frame)
		{
			Scene.Run(Scene.Frame);
		}
		Assert.True(done());
	}

	private static _1v100_mob_light Mur()
	{
		return GameObject.Find("Mur").GetComponent<_1v100_mob_light>();
	}

	private static string Text(string name)
	{
		// Find returns null for a hidden object, so this helper is only called on texts expected
		// to be visible.
		return GameObject.Find(name).GetComponent<GUIText>().text;
	}

	private static string Mark(int reponse)
	{
		return GameObject.Find("valid" + reponse).GetComponent<GUITexture>().texture.name;
	}

	private static float Height(string name)
	{
		return GameObject.Find(name).transform.position.y;
	}

	private static string Material(GameObject owner)
	{
		return owner.GetComponent<Renderer>().material.name;
	}

	private static int Screens(string material)
	{
		// Counts only the active wall screens whose renderer currently has the named material.
		return UnityEngine.Object.FindObjectsOfType<Renderer>().Count(r => r.name.StartsWith("Cube_") && r.material.name == material);
	}

	private static int[] Bests()
	{
		// Missing keys read as 0, so a run with no saved scores gives {0, 0, 0}.
		return new int[] { PlayerPrefs.GetInt("Best1"), PlayerPrefs.GetInt("Best2"), PlayerPrefs.GetInt("Best3") };
	}

	[Fact]
	public void PlayHidesTheMenuThenTheNextFrameShowsTheGame()
	{
		Open();
		// Engine.Click runs no frame, so the menu is already hidden here while the camera switch
		// waits for the next frame.
		Assert.True(Engine.Click("Bouton_Play"));
		Assert.Null(GameObject.Find("Bouton_Play"));
		Assert.Null(GameObject.Find("Bouton_Exit"));
		Assert.True(GameObject.Find("cam_start").GetComponent<Camera>().enabled);
		Scene.Run(Scene.Frame);
		Assert.True(GameObject.Find("cam_princ").GetComponent<Camera>().enabled);
		Assert.False(GameObject.Find("cam_start").GetComponent<Camera>().enabled);
		Assert.NotNull(GameObject.Find("quest_t"));
		Assert.NotNull(GameObject.Find("Ecran_Noir"));
		Assert.NotNull(GameObject.Find("Joker_Poll"));
	}

	[Fact]
	public void ExitQuitsTheGame()
	{
		Open();
		Scene.Click("Bouton_Exit");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void TheWallHasAHundredFiguresTintedByThrees()
	{
		Open();
		GameObject[] parties = GameObject.FindGameObjectsWithTag("mii");
		// 100 figures with 3 parts tagged "mii" each give 300. Parts are found in creation order,
		// so stepping by 3 compares the parts of a single figure.
		Assert.Equal(300, parties.Length);
		Assert.Equal(100, GameObject.FindGameObjectsWithTag("mii2").Count(c => Material(c) == "mat_cheveux"));
		for (int n = 0; n < 300; n += 3)
		{
			Assert.Equal("mob", parties[n].transform.parent.parent.name);
			Assert.NotEqual("mat_peau", Material(parties[n]));
			Assert.Equal(Material(parties[n]), Material(parties[n + 1]));
			Assert.Equal(Material(parties[n]), Material(parties[n + 2]));
		}
	}

	[Fact]
	public void StartLoadsAnotherQuestionWithItsRightAnswer()
	{
		Open();
		Play();
		Questions questions = GameObject.Find("Question").GetComponent<Questions>();
		string question = Text("quest_t");
		questions.Start();
		Assert.NotEqual(question, Text("quest_t"));
		Assert.InRange(PlayerPrefs.GetInt("Current Difficulty"), 1, 9);
		// With 13 rows, 500 draws make it practically certain that the spider question comes up,
		// and then the right answer is expected to hold "8".
		for (int n = 0; n < 500 && Text("quest_t") != "Combien de pattes a une araignée ?"; n++)
		{
			questions.Start();
		}
		Assert.Equal("8", Text("intitule" + PlayerPrefs.GetInt("reponse")));
	}

	[Fact]
	public void ARightAnswerStartsAKnockOutRoundThenANewQuestion()
	{
		Open();
		Play();
		string question = Text("quest_t");
		int reponse = PlayerPrefs.GetInt("reponse");
		Scene.Click("intitule" + reponse);
		Assert.Equal("valid_white", Mark(reponse));
		// The mark is expected white at once, green at 4 s, the question hidden at 6 s and the red
		// screens shown at 9 s.
		Scene.Run(4f);
		Assert.Equal("valid_green", Mark(reponse));
		Scene.Run(2f);
		Assert.Null(GameObject.Find("Question"));
		Scene.Run(3f);
		int rouges = Screens("red_light");
		Assert.InRange(rouges, 1, 99);
		Assert.Equal(rouges.ToString(), Text("People nb"));
		Assert.Equal(rouges + " 000 €", Text("money text"));
		RunUntil(() => GameObject.Find("Question") != null, 120f);
		Assert.Equal(0, Screens("red_light"));
		// Earlier knockouts stay off, so the off count can only be at least this round's red
		// count.
		Assert.InRange(Mur().nb_eteint, rouges, 99);
		Assert.Equal(Mur().nb_eteint, Screens("off_screen"));
		Assert.NotEqual(question, Text("quest_t"));
	}

	[Fact]
	public void AWrongAnswerEndsTheGameAndShiftsTheBestScoresDown()
	{
		// The file holds one "key=value" line per key. Load cuts each line at its last '='.
		Open("Best1=50\nBest2=30\nBest3=10\n");
		Play();
		AfterRounds(40);
		int reponse = PlayerPrefs.GetInt("reponse");
		Scene.Click("Reponse" + (reponse % 3 + 1));
		Scene.Run(4f);
		Assert.Equal("valid_red", Mark(reponse % 3 + 1));
		Assert.Equal("valid_green", Mark(reponse));
		Scene.Run(2f);
		Assert.Null(GameObject.Find("Question"));
		Assert.Equal("40 000 €", Text("guiscore"));
		// A score of 40 falls between 50 and 30, so 30 moves down to third place and 10 drops out.
		Assert.Equal(new int[] { 50, 40, 30 }, Bests());
	}

	[Fact]
	public void BestScoresAreKeptForTheNextRun()
	{
		Open();
		Play();
		AfterRounds(12);
		AnswerWrong();
		Engine.Close();
		// Building again reloads PlayerPrefs from the file that Engine.Close just wrote.
		Scene.Build();
		Scene.Run(Scene.Frame);
		Assert.Equal(12, PlayerPrefs.GetInt("Best1"));
	}

	[Fact]
	public void KnockingOutAllHundredEndsTheGameOnce()
	{
		Open("Best1=50\nBest2=30\nBest3=10\n");
		Play();
		// Each right answer waits until Clic_Enable reads 1, which marks the point where taps are
		// taken again. The loop stops once "Screen de Fin" is active, with at most 60 rounds.
		for (int manche = 0; manche < 60 && GameObject.Find("Screen de Fin") == null; manche++)
		{
			Scene.Click("Reponse" + PlayerPrefs.GetInt("reponse"));
			RunUntil(() => PlayerPrefs.GetInt("Clic_Enable") == 1, 200f);
		}
		Scene.Run(4f);
		Assert.Equal(100, Screens("off_screen"));
		Assert.Equal("100 000 €", Text("guiscore"));
		Assert.Equal(new int[] { 100, 50, 30 }, Bests());
	}

	[Fact]
	public void SwitchLoadsAnotherQuestionAndMovesTheOtherLifelinesUp()
	{
		Open();
		Play();
		string question = Text("quest_t");
		Scene.Click("Joker_Switch");
		Assert.NotEqual(question, Text("quest_t"));
		Assert.Null(GameObject.Find("Joker_Switch"));
		// With Switch gone, Trust moves up from 0.62 to 0.8 and Poll from 0.44 to 0.62.
		Assert.Equal(0.8f, Height("Joker_Trust"), 3);
		Assert.Equal(0.62f, Height("Joker_Poll"), 3);
	}

	[Fact]
	public void TrustShowsTheWallsMajorityAndItsWrongVotesMakeTheNextRound()
	{
		Open();
		Play();
		Scene.Click("Joker_Trust");
		Assert.Matches("^La majorité du mur\na choisi la réponse [ABC]\n" + Screens("mat_yellow") + "/100$", Text("Trust_Text"));
		Assert.Null(GameObject.Find("quest_t"));
		Scene.Run(6f);
		Assert.Equal(100, Screens("mat_blue"));
		Assert.Null(GameObject.Find("Joker_Trust"));
		Assert.Equal(0.62f, Height("Joker_Poll"), 3);
		int reponse = PlayerPrefs.GetInt("reponse");
		// Counts the screens tagged with the wrong answers' numbers, which are expected to become
		// the next round's knockouts.
		int faux = new int[] { 1, 2, 3 }.Where(r => r != reponse).Sum(r => GameObject.FindGameObjectsWithTag("Blue Screen r" + r).Length);
		Scene.Click("Reponse" + reponse);
		RunUntil(() => PlayerPrefs.GetInt("Clic_Enable") == 1, 200f);
		Assert.Equal(faux, Mur().nb_eteint);
	}

	[Fact]
	public void TrustAtDifficultySevenWithBRightGivesTheMajorityToB()
	{
		Open();
		Play();
		PlayerPrefs.SetInt("Current Difficulty", 7);
		PlayerPrefs.SetInt("reponse", 2);
		// A fixed seed makes the votes drawn for difficulty 7 repeat the same way on every run.
		UnityEngine.Random.InitState(7);
		Scene.Click("Joker_Trust");
		Assert.StartsWith("La majorité du mur\na choisi la réponse B\n", Text("Trust_Text"));
	}

	[Fact]
	public void PollShowsHowManyOfTheWallChoseTheAnswerAsked()
	{
		Open();
		Play();
		int reponse = PlayerPrefs.GetInt("reponse");
		Scene.Click("Joker_Poll");
		Assert.Equal("Choississez la réponse que vous voulez sonder", Text("Poll_Text"));
		Scene.Click("Reponse" + reponse);
		Assert.Equal("valid_yellow", Mark(reponse));
		Scene.Run(4f);
		Assert.Equal(Screens("mat_yellow") + " personnes sur 100\nont choisi la réponse " + "ABC"[reponse - 1], Text("Trust_Text"));
		Scene.Run(4f);
		Assert.Equal(100, Screens("mat_blue"));
		Assert.Null(GameObject.Find("Joker_Poll"));
		Assert.Equal(1, PlayerPrefs.GetInt("Clic_Enable"));
	}

	[Fact]
	public void TemprMovesAndReloadsTheQuestionUntilPlay()
	{
		Open();
		GameObject defilement = GameObject.Find("Defilement");
		GUIText question = defilement.GetComponent<tempr>().scrip.GetComponent<Questions>().quest_t.GetComponent<GUIText>();
		float z = defilement.transform.position.z;
		string texte = question.text;
		Scene.Run(0.5f);
		// 0.5 s is 25 frames, and Defilement is expected to move 0.12 along z on each of them.
		Assert.Equal(z + 25 * 0.12f, defilement.transform.position.z, 3);
		Assert.NotEqual(texte, question.text);
		Play();
		z = defilement.transform.position.z;
		texte = question.text;
		// Once Bouton_Play is hidden, its child Defilement is inactive, so neither its position
		// nor the question changes.
		Scene.Run(1f);
		Assert.Equal(z, defilement.transform.position.z);
		Assert.Equal(texte, question.text);
	}

	// The rules that the jobs rest on.

	[Fact]
	public void TapsAreIgnoredWhileAnAnswerIsJudged()
	{
		Open();
		Play();
		string question = Text("quest_t");
		int reponse = PlayerPrefs.GetInt("reponse");
		Scene.Click("Reponse" + reponse);
		Scene.Click("Reponse" + (reponse % 3 + 1));
		Scene.Click("Joker_Switch");
		Scene.Click("Joker_Poll");
		// The second answer's mark stays inactive, which shows that the second tap was ignored.
		Assert.Null(GameObject.Find("valid" + (reponse % 3 + 1)));
		Assert.Equal(question, Text("quest_t"));
		Assert.NotNull(GameObject.Find("Joker_Switch"));
		Assert.True(string.IsNullOrEmpty(Text("Poll_Text")));
	}

	[Fact]
	public void AScoreEqualToABestScoreTakesThePlaceBelowIt()
	{
		Open("Best1=50\nBest2=30\nBest3=10\n");
		Play();
		AfterRounds(30);
		AnswerWrong();
		// A score equal to the second best score is placed below it, so 10 drops out.
		Assert.Equal(new int[] { 50, 30, 30 }, Bests());
	}

	[Fact]
	public void NoScoreReadsZeroEuros()
	{
		Open();
		Play();
		AnswerWrong();
		// A score of 0 is expected to read "0 €" and not "0 000 €".
		Assert.Equal("0 €", Text("guiscore"));
	}
}
