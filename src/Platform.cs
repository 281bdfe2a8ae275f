// DESKTOP (the default) clicks; IPAD taps; CPSTORE is the store build that holds back the loader.
public enum Platform {
	DESKTOP, IPAD, CPSTORE
}
