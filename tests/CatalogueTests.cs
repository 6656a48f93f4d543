/*
 * Opens a maker's brand shop from an article search and checks the catalogue search there:
 * promoted products come first, products can be filtered by brand, an EAN is found only among the
 * maker's products, and an empty result is reported.
 */
using Xunit;

namespace FoodApp.Tests
{
	public class CatalogueTests
	{
		[Fact]
		public void BrandShopOfAnArticlesMakerBringsItsProductsAndBrands()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open wst4search", "xsearch apple");
			Assert.Contains("page: BrandShopActivity", run.Do("xbrandshop 1004"));
			string found = run.Do("catalogue apple");
			Assert.Contains("maker: 701", found);
			// promoted product first
			Assert.Matches("5004 Organic apples \\| Green Valley[^\\n]*\\n[^\\n]*5001 Apples Elstar", found.Replace("\r", ""));
			Assert.Contains("5101 Apple juice 1 l | Sunny Orchard", found);
			Assert.Contains("brands: Sunny Orchard, Green Valley", found);
			// Choosing brand position 1 keeps only that brand's products and marks it selected.
			string brand = run.Do("select lrz 1");
			Assert.Contains("5001 Apples Elstar", brand);
			Assert.DoesNotContain("Organic apples", brand);
			Assert.Contains("Sunny Orchard (selected)", brand);
		}

		[Fact]
		public void CatalogueFindsByEanWithinTheMakerAndReportsNoProducts()
		{
			using Run run = new Run();
			run.Do("login demo secret", "open wst4search", "xsearch milk", "xbrandshop 2001");
			// A 13-digit code is looked up as an EAN within maker 2001, so another maker's Gouda
			// is not listed.
			string ean = run.Do("catalogue 4000000000099");
			Assert.Contains("5102 Butter 250 g | Alpenmilch", ean);
			Assert.DoesNotContain("Gouda", ean);
			Assert.Contains("(no products)", run.Do("catalogue zzzz"));
		}
	}
}
