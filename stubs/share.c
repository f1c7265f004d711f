/* Stand-in for the iOS share sheet (the native _share call): prints what it was asked to share. */
#include <stdio.h>

int _share(int type, const char* text, const char* img_path, const char* url_path) {
	printf("share sheet: type %d, text \"%s\", image %s, url %s\n", type, text, img_path, url_path);
	fflush(stdout);
	return 0;
}
