/* STAND-IN for USBUpdate.dll, the loader of the base's USB-controller image (native, Windows only).
   It works on the simulated base's state (see SLUSBXpressDLL.cs): Download copies the image file
   to dev<i>/usb.bin of the device last opened. Mapped in GalmeRa.exe.config with Mono's dllmap. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char image[4096];
static char device[4096];

static const char *state_folder(void)
{
	const char *dir = getenv("SIMBASE_DIR");
	if (dir == NULL || *dir == '\0') {
		const char *tmp = getenv("TMPDIR");
		static char def[4096];
		snprintf(def, sizeof def, "%s/simbase", tmp && *tmp ? tmp : "/tmp");
		return def;
	}
	return dir;
}

int OpenDevice(void)
{
	char path[4096];
	int index = 0;
	FILE *f;
	snprintf(path, sizeof path, "%s/current", state_folder());
	f = fopen(path, "r");
	if (f == NULL)
		return 0;
	if (fscanf(f, "%d", &index) != 1)
		index = -1;
	fclose(f);
	if (index < 0)
		return 0;
	snprintf(device, sizeof device, "%s/dev%d", state_folder(), index);
	return 1;
}

int OpenImageFile(const char *path)
{
	FILE *f = fopen(path, "rb");
	if (f == NULL || device[0] == '\0')
		return 0;
	fclose(f);
	snprintf(image, sizeof image, "%s", path);
	return 1;
}

int Download(void)
{
	char path[4096], buf[4096];
	size_t n;
	FILE *in, *out;
	if (image[0] == '\0')
		return 0;
	snprintf(path, sizeof path, "%s/usb.bin", device);
	in = fopen(image, "rb");
	out = fopen(path, "wb");
	if (in == NULL || out == NULL) {
		if (in) fclose(in);
		if (out) fclose(out);
		return 0;
	}
	while ((n = fread(buf, 1, sizeof buf, in)) > 0)
		fwrite(buf, 1, n, out);
	fclose(in);
	fclose(out);
	return 1;
}

int ResetBase(void)
{
	int ok = device[0] != '\0';
	image[0] = '\0';
	return ok;
}
