/// <summary>
/// Declares enums for ad placement and engines, gallery image formats, picker modes, dialog
/// results, music player settings, purchase codes, map districts and music tracks.
/// </summary>
public enum iAdGravity {
	TOP = 0,
	BOTTOM = 1
};

public enum UM_IOSAdEngineOprions {
	iAdAppNetwork,
	GoogleMobileAd,
	
}

public enum UM_WP8AdEngineOprions
{
	GoogleMobileAd,
}

public enum IOSGalleryLoadImageFormat {
	PNG = 0,
	JPEG = 1,
};

public enum IOSDateTimePickerMode {
	Time = 1,
	Date = 2,
	DateAndTime = 3,
	CountdownTimer = 4,
}

public enum IOSDialogResult {
	YES = 0,
	NO = 1,
	RATED =2,
	REMIND =3,
	DECLINED = 4,
};

public enum WP8DialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4
};





/// <summary>
/// These values repeat the two dialog enums above and add CLOSED = 5, so casting between them keeps
/// matching numbers.
/// </summary>
public enum MNDialogResult {
	YES = 0,
	NO = 1,
	RATED =2,
	REMIND =3,
	DECLINED = 4,
	CLOSED = 5,
};





public enum MP_MusicRepeatMode {
	Default = 0,
	None = 1,
	One = 2,
	All = 3,
};
	

	
public enum MP_MusicShuffleMode {
	Default = 0,
	Off  = 1,
	Songs    = 2,
	Albums   = 3,
};
	
public enum MP_MusicPlaybackState {
	Stopped   = 0,
	Playing   = 1,
	Paused    = 2,
	MPMInterrupted = 3,
	SeekingForward  = 4,
	SeekingBackward = 5,
};
	
	
public enum WP8PurchaseCodes {
	SUCCSES = 0,
	CANCELED = 1,
	ERROR = 2,
	PURCHASED = 3
}

public enum WP8PurchaseProductType {
	Consumable = 0,
	Durable = 1
}
	
	
public enum MapDistrict {
	Residential = 0,
	Commercial = 1,
	Industrial = 2,
	Military = 3,
	Landmark = 4,
	Other = 5
}



/// <summary>
/// Members are numbered from 0 in declaration order, so inserting a track shifts the value of every
/// later track.
/// </summary>
public enum MusicTrack {
	GameIntro,
	MenuLoop,
	MapLoop01,
	MapLoop02,
	DuelIntro,
	DuelLoop01,
	DuelLoop02,
	DuelLoop03,
	DuelLoop04,
	DuelFlavour01,
	DuelFlavour02,
	Attack01,
	Attack02,
	ResultVictory,
	ResultDefeat,
	GameOutro
}
