using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.util;
using Xunit;

namespace FoodApp.Tests
{
	public class ProductInfoTests
	{
		[Fact]
		public void ProductInfoComesFromServerThenFromLocalCacheUntilCleanedUp()
		{
			using Run run = new Run();
			string first = run.Do("login demo secret", "productinfo F-100");
			Assert.Contains("F-100 Apples Elstar: product 5001 from server", first);
			Assert.Contains("allergens: Sulphites (traces)", first);
			Assert.Contains("additives: E220 Sulphur dioxide (Preservative)", first);
			// another list with the same article: its product comes from prdx.db
			Assert.Contains("F-100 Apples Elstar: product 5001 from cache", run.Do("productinfo apples"));
			Assert.Contains("X-999: no such article", run.Do("productinfo X-999"));
			string cleanup = run.Do("prdx cleanup 0");
			Assert.Matches("prdx.db: 0 products, [1-9][0-9]* removed", cleanup);
			Assert.Contains("D-200 Gouda cheese: product 5007 from server", run.Do("productinfo D-200"));
		}

		[Fact]
		public void ProductXmlParsesAllergensAndAdditivesAndInjectsOnlyNewAllergens()
		{
			PRD milk = new PRD("5005", "<prdx erzId=\"9\"><allergens><allergen id=\"7\" shortName=\"Milk\" flag=\"0\" checked=\"1\"/></allergens>"
				+ "<additives><additive id=\"31\" iKrzl=\"3\" additiveShort=\"E407\" userAdditive=\"true\"/></additives></prdx>", false);
			PRD egg = new PRD("5008", "<prdx><allergens><allergen id=\"3\" shortName=\"Egg\" flag=\"1\"/><allergen id=\"7\" shortName=\"Milk\"/></allergens></prdx>", false);
			Assert.True(((PRD.Allergen)milk.Allergens.get(0)).Checked);
			Assert.Equal("9", milk.ErzIdStr);
			PRD.Additive additive = (PRD.Additive)milk.DeclaredAdditives.get(0);
			Assert.Equal(3, additive.iKrzl);
			Assert.True(additive.userAdditive);
			milk.injectAllergens(egg.Allergens);
			Assert.Equal(2, milk.Allergens.Count);
			Assert.Equal(2, new PRD("5005", milk.XML, false).Allergens.Count);
			Assert.ThrowsAny<System.Exception>(() => new PRD("1", "<prdx>", false));
		}
	}
}
