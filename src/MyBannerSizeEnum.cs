/// <summary>
/// Banner size choice with exactly two values: Empty and Banner.
/// </summary>
public enum MyBannerSizeEnum {
	Empty,
	Banner
}
