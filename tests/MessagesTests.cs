/*
 * Checks that creating the `Messages` component registers it as the singleton and that `Init`
 * fills every public string field and the three text lists from the English language resource.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MessagesTests
{
	[Fact]
	public void InitFillsEveryTextFromTheLanguageResource()
	{
		Host.Reset();
		Messages m = new GameObject("Messages").AddComponent<Messages>();
		Assert.Same(m, Messages.Instance);
		m.Init();
		Assert.Equal("Story", m.menu_STORY);
		Assert.Equal("Shoots arrows at every kind of creep.", m.ingame_ARROW_TOWER_DESCRIPTION);
		Assert.Equal("Survival unlocks after you beat all 20 story levels.", m.msg_SURVIVAL_EXCEPTION);
		// The tutorial, intro and outro lists hold 22, 2 and 2 entries.
		Assert.Equal((22, 2, 2), (m.tutsTxts.Count, m.introTxts.Count, m.outroTxts.Count));
		// Reflection catches any public string field that `Init` left null or empty, and names it
		// in the failure.
		Assert.Empty(typeof(Messages).GetFields(BindingFlags.Public | BindingFlags.Instance)
			.Where(f => f.FieldType == typeof(string) && string.IsNullOrEmpty((string)f.GetValue(m))).Select(f => f.Name));
	}
}
