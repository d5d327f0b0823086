/*
 * Steps the match scene for sixty frames, checking that each crowd member's local height stays
 * within half a unit above where it was placed and sits at the midpoint while disabled. It then
 * counts still members over 400 seeds, and checks that the tutorial hand stays within twice its
 * height above its start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BobTests {
	// J18: crowd members bob within 0.25 around a base raised by 0.25; some stay still.
	[Fact]
	public void CrowdAndHandBobAroundTheirRaisedBase() {
		Host.NewGame(returning: true);
		Player.Load("newlevel");
		crowdScript[] crowd = Player.behaviours.OfType<crowdScript>().ToArray();
		float[] placed = crowd.Select(c => c.transform.localPosition.y).ToArray();
		for(int frame = 0; frame < 60; frame++) {
			Player.Step();
			for(int i = 0; i < crowd.Length; i++) {
				float y = crowd[i].transform.localPosition.y;
				Assert.InRange(y, placed[i], placed[i] + 0.5f + 1e-4f);
				if(!crowd[i].enabled) {
					Assert.Equal(placed[i] + 0.25f, y, 4);
				}
			}
		}
		Assert.Contains(crowd, c => c.enabled);
		int still = 0;
		for(int seed = 0; seed < 400; seed++) {
			Random.InitState(seed);
			crowdScript member = new GameObject("crowd").AddComponent<crowdScript>();
			Player.Step();
			still += member.enabled ? 0 : 1;
		}
		// 60..140 of the 400 seeds is a band of 15% to 35%.
		Assert.InRange(still, 60, 140);

		Player.Load("tut");
		handBounce hand = Host.Find<handBounce>();
		float handBase = hand.transform.position.y;
		for(int frame = 0; frame < 60; frame++) {
			Player.Step();
			Assert.InRange(hand.transform.position.y, handBase, handBase + 2 * hand.height + 1e-4f);
		}
	}
}
