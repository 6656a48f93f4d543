using Xunit;

namespace FoodApp.Tests
{
	public class CatalogueTests
	{
		[Fact]
		public void CatalogueSearchBringsProductsAndBrandsAndABrandNarrowsThem()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			Assert.Contains("page: BrandShopActivity", run.Do("open brandshop"));
			string found = run.Do("catalogue apple");
			// promoted product first
			Assert.Matches("5004 Organic apples \\| Green Valley \\| Orchard Growers[^\\n]*\\n[^\\n]*5001 Apples Elstar", found.Replace("\r", ""));
			Assert.Contains("5101 Apple juice 1 l | Sunny Orchard", found);
			Assert.Contains("brands: Sunny Orchard, Green Valley", found);
			string brand = run.Do("select lrz 1");
			Assert.Contains("5001 Apples Elstar", brand);
			Assert.DoesNotContain("Organic apples", brand);
			Assert.Contains("Sunny Orchard (selected)", brand);
		}

		[Fact]
		public void CatalogueFindsByEanAndReportsNoProducts()
		{
			using Run run = new Run();
			run.Do("login demo secret");
			string ean = run.Do("catalogue 4000000000099");
			Assert.Contains("5102 Butter 250 g | Alpenmilch | Alpine Dairy", ean);
			Assert.DoesNotContain("Gouda", ean);
			string none = run.Do("catalogue zzzz");
			Assert.Contains("(no products)", none);
			Assert.Contains("no brand 3", run.Do("select lrz 3"));
		}
	}
}
