/*
 * Checks that a first start on an empty prefs file builds the player profile from defaults, and
 * that changes made by console commands survive restarts. Three sessions share one prefs file, so
 * each start reads what the previous one saved. The profile is read by reflection on the game's
 * PlayerProfileModel.Instance, so the test needs no compile-time reference to its type.
 */
using System.Collections;
using System.IO;
using Xunit;

public class ProfileTests
{
	[Fact]
	public void FirstStartOnEmptyFileTakesDefaultsAndRestartReadsProgressAndTalismansBack()
	{
		HostSession first = new HostSession();
		// An empty file is the case under test: the profile must come from defaults, not from
		// stored data.
		File.WriteAllText(first.PrefsFile, "");
		first.Run("wait 8\n");
		object profile = Profile(first);
		Assert.Equal(5, Owned(profile, "0"));
		Assert.Single(Get<IDictionary>(profile, "talismanInventory"));
		Assert.Equal(1, Get<int>(profile, "highestLevel"));
		Assert.Equal(1, Get<int>(profile, "selectedLevel"));
		Assert.Single(Get<IList>(profile, "levelStats"));
		Assert.True(Get<bool>(profile, "tutorialEnabled"));

		// These commands only print here; their effect is checked in the third session, after a
		// restart.
		string output = new HostSession(first.PrefsFile).Run("wait 8\nconsole FreeTalismans\nconsole UnlockAllLevels\n");
		Assert.Contains("Everyone gets a talisman!", output);
		Assert.Contains("UNLOCKED ALL LEVELS RESTART GAME", output);

		HostSession third = new HostSession(first.PrefsFile);
		third.Run("wait 8\n");
		profile = Profile(third);
		// Before, the inventory held only talisman 0 with 5, so 25, 20 and 20 mean FreeTalismans
		// added 20 of each.
		Assert.Equal(25, Owned(profile, "0"));
		Assert.Equal(20, Owned(profile, "1"));
		Assert.Equal(20, Owned(profile, "2"));
		Assert.Equal(10, Get<int>(profile, "highestLevel"));
		Assert.Equal(10, Get<IList>(profile, "levelStats").Count);
		// One file started three times gives session number 3.
		Assert.Equal(3, Get<int>(profile, "sessionNumber"));
	}

	static object Profile(HostSession session)
	{
		// Instance is static, so the reflection call takes a null target.
		return session.Type("Game", "PlayerProfileModel").GetProperty("Instance").GetValue(null);
	}

	static T Get<T>(object o, string property)
	{
		return (T)o.GetType().GetProperty(property).GetValue(o);
	}

	/// <summary>
	/// Inventory keys are string ids, and amountOwned is a field on each entry, not a property.
	/// </summary>
	static int Owned(object profile, string talisman)
	{
		object entry = Get<IDictionary>(profile, "talismanInventory")[talisman];
		return (int)entry.GetType().GetField("amountOwned").GetValue(entry);
	}
}
