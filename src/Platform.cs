// DESKTOP (the default) clicks; IPAD taps; CPSTORE is the store build that holds back the loader;
// ANDROID is the build that opens with the expansion-file check (OpenVideosAndroid).
public enum Platform {
	DESKTOP, IPAD, CPSTORE, ANDROID
}
