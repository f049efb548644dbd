/* STAND-IN for Windows' volume calls of kernel32.dll (CreateFile on \\.\X:, DeviceIoControl with
   the lock and unlock volume codes, CloseHandle), which this machine lacks. Drive X maps to the
   folder $TPM_VOLUME_ROOT/X (default /tmp/tpmvolumes/X); locking a volume holds an exclusive lock
   on its .volume.lock file, so a second lock of the same volume fails while the first is held.
   Built as libkernel32volume.so and mapped with Mono's dllmap. */
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <unistd.h>

#define FSCTL_LOCK_VOLUME   0x00090018u
#define FSCTL_UNLOCK_VOLUME 0x0009001Cu

void *CreateFile(const char *name, unsigned access, unsigned share, void *security,
		unsigned disposition, unsigned flags, void *templ)
{
	const char *root = getenv("TPM_VOLUME_ROOT");
	char dir[4096], path[4200];
	struct stat st;
	int fd;
	if (root == NULL || *root == '\0')
		root = "/tmp/tpmvolumes";
	if (strncmp(name, "\\\\.\\", 4) != 0 || strlen(name) < 6)
		return (void *)-1;
	snprintf(dir, sizeof dir, "%s/%c", root, name[4]);
	if (stat(dir, &st) != 0 || !S_ISDIR(st.st_mode))
		return (void *)-1;
	snprintf(path, sizeof path, "%s/.volume.lock", dir);
	fd = open(path, O_RDWR | O_CREAT, 0644);
	return fd < 0 ? (void *)-1 : (void *)(long)fd;
}

int DeviceIoControl(void *device, unsigned code, void *in, unsigned inSize, void *out,
		unsigned outSize, unsigned *returned, void *overlapped)
{
	int fd = (int)(long)device;
	if (returned)
		*returned = 0;
	if (code == FSCTL_LOCK_VOLUME)
		return flock(fd, LOCK_EX | LOCK_NB) == 0;
	if (code == FSCTL_UNLOCK_VOLUME)
		return flock(fd, LOCK_UN) == 0;
	return 0;
}

int CloseHandle(void *handle)
{
	return close((int)(long)handle) == 0;
}
