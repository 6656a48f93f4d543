/*
 * Takes cold-store records while the platform is offline, then moves them into the basket once
 * online, and checks that only the record with no matching article is left, and that cleared or
 * zero-quantity records are not offered.
 */
using Xunit;

namespace FoodApp.Tests
{
	public class ColdStoreTests
	{
		[Fact]
		public void RecordsTakenOfflineAreTransferredToTheBasketAndOnlyTheUnknownOneStays()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string open = run.Do("open coldstore");
			Assert.Contains("page: ColdStoreActivity", open);
			Assert.Contains("cold store: Fresh Foods Ltd / C-1001", open);
			// Going offline keeps the records on the device until the transfer.
			run.Host.Platform.Online = false;
			run.Do("record 4000000000020 3", "record unknown-thing", "record F-100");
			string records = run.Do("record F-100");
			run.Host.Platform.Online = true;
			Assert.Contains("4000000000020 -> 4000000000020 | 3", records);
			Assert.Contains("unknown-thing -> unknown-thing | 1", records);
			// F-100 was recorded twice without a quantity, so 1 + 1 = 2.
			Assert.Contains("F-100 -> F-100 | 2", records);
			Assert.Contains("cold-store records to transfer: 3", run.Do("open bsp4bst"));
			string transfer = run.Do("transfer");
			Assert.Contains("No article found for \"unknown-thing\"", transfer);
			// Apples already stand at 4 kg in position 8001, so the transfer's 2 kg makes 6 kg.
			Assert.Contains("pos 8001: F-100 Apples Elstar | 6 kg", transfer);
			// The GTIN of the first record resolves to Bananas, so its 3 gives 3 kg x 1.79 = 5.37.
			Assert.Contains("F-101 Bananas | 3 kg x 1.79 = 5.37", transfer);
			string left = run.Do("open coldstore", "records");
			Assert.Contains("unknown-thing -> unknown-thing | 1", left);
			Assert.DoesNotContain("4000000000020 ->", left);
			Assert.DoesNotContain("F-100 ->", left);
		}

		[Fact]
		public void ClearedRecordsAndRecordsWithoutQuantityAreNotOffered()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open coldstore", "record 4000000000024", "record 4000000000031");
			string cleared = run.Do("clearrecords");
			Assert.DoesNotContain("record ", cleared);
			// A record with quantity 0 is kept, but it does not count as one to transfer.
			Assert.Contains("4000000000055 -> 4000000000055 | 0", run.Do("record 4000000000055 0"));
			string basket = run.Do("open bsp4bst");
			Assert.DoesNotContain("cold-store records to transfer", basket);
			Assert.Contains("no cold-store records for this basket", run.Do("transfer"));
		}
	}
}
