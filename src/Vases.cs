/// <summary>
/// Ids of the vases' messages (TextSet.VasesText).
/// </summary>
public class Vases {
	public enum eVASES {
		MSG_0 = 0,
		MSG_1,
		MSG_2,
		MSG_3,
		MSG_4,
		MSG_5,
		MSG_6,
		MSG_7,
		MSG_8,
		MSG_9,
		MSG_10,
		MSG_11,
		MSG_12,
		MSG_13,
		MSG_14,
		MSG_15,
		MSG_16,
		MSG_17,
		MSG_18,
		MSG_19,
		MSG_20,
		MSG_21,
		MSG_22,
	}
}
