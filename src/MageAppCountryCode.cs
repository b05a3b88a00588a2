[System.Serializable]
public enum MageAppCountryCode
{ //страна по геолокации
	/// <summary>
	/// Values are ISO 3166-1 numeric country codes. UN, with value 0, means the location is
	/// unknown.
	/// </summary>
	UN = 0, // UNKNOWN,		
	AU = 36, // Australia AU
	AT = 40, // Austria AT
	BR = 76, // Brazil BR
	BE = 56, // Belgium BE
	BY = 112, // Belarus BA BY
	CA = 124, // Canada CA
	CN = 156, // China CN
	TW = 158, // Taiwan TW
	FR = 250, // France FR
	DE = 276, // Germany DE
	HK = 344, // Hong Kong	HK
	IL = 376, // Israel IL
	IN = 356, // India IN
	ID = 360, // Indonesia ID
	IT = 380, // Italy IT
	JP = 392, // Japan JP
	KZ = 398, // Kazakhstan KZ
	KR = 410, // Korea, Republic of KR
	MY = 458, // Malaysia MY
	MX = 484, // Mexico MX
	PT = 620, // Portugal PT
	RU = 643, // Russia RU
	SG = 702, // Singapore SG
	ES = 724, // Spainish ES
	CH = 756, // Switzerland CH
	TH = 764, // TH Thailand
	TR = 792, // Turkey TR
	UA = 804, // Ukraine UA
    US = 840, // United States US
    GB = 826, // United Kingdom GB
    UZ = 860, // Uzbekistan UZ
}
