/*
 * Article bean that is both a data bean and a selectable bean. It exposes linked beans, string ids
 * and codes, thumbnail navigation state, ME counts, complaint marks and status flags.
 */
namespace com.selriro.brarivan.cloud.beans
{
	public interface BrarivanArticle : BrarivanDataBeanIf, SelectableDataBean
	{
	    string Name { get;}

        string PrdIdStr { get; }
        
        PRD PRD0 { get;  set;}

        WST WST0 { get; }

        EKP EKP0 { get; }

        BSP BSP0 { get; }

        ABO ABO0 { get; set; }

        LGP LGP0 { get; }

        /// <summary>
        /// PRSE and PRSE1 are nullable, so a missing value reads as null rather than 0.
        /// </summary>
        double? PRSE { get; }

        string WRGCode { get; }

        string PAKE { get; }

        string PAKI { get; }

        double? PRSE1 { get; }

        string PAKE1 { get; }

        string PicIdStr { get; }

        string ErzIdStr { get; }

        string LifIdStr { get; }

        string LIFName { get; }

        string BSTNr { get; }

        string Category { get; }

	    string Group { get;}

		string PATCode { get; }

		/// <summary>
		/// Each thumbnail string pairs with an Enabled flag that is set separately.
		/// </summary>
		string PrevThumbnail { get; set; }

		bool PrevThumbnailEnabled { get; set; }

		string NextThumbnail { get; set; }

		bool NextThumbnailEnabled { get; set; }

		int Added2BasketME { get; set; }

	    int PosME { get; set; }

		bool IsPosME { get; }

		/// <summary>
		/// Adds a quiet flag that the Added2BasketME property setter does not have.
		/// </summary>
		void setAdded2BasketME(int added2BasketME, bool quiet);

	    bool IsAdded2BasketME { get; }

		EKL Added2EKL0 { get; set; }

		int Ordinal { get; set; }

		PRD PrdxComplainedAllergens { get; set; }

		/// <summary>
		/// Complaints are keyed by an int attribute id: ComplainedAboutAttribute sets or clears the
		/// mark, and this method reads it.
		/// </summary>
		bool hasAttributeBeenComplained(int id);

		void ComplainedAboutAttribute(int id, bool yesno);
        
        string ComplainRemark { get; set; }

        bool IsUnavailable { get; }

        bool IsDeleted { get; }
	    bool IsBSPTInfoEditable1 { get; }

		bool IsExcel { get; }
        bool IsHelp { get; }
        bool IsInfo { get; }
        bool IsZoom { get; }
	}
}
