/*
 * Stand-in for the Windows system functions that GarteNo.dll imports and Mono lacks:
 * kernel32 RtlMoveMemory, User32 PostMessage and Oleaut32 VariantClear (mapped here by
 * GarteNo.dll.config). A posted message is queued for the host stand-in, which takes it with
 * WaitPostedMessage.
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <time.h>

#define QUEUE_SIZE 1024
#define VT_BSTR 8
#define VT_DISPATCH 9
#define VT_UNKNOWN 13

typedef struct { void *hwnd; unsigned int msg; } posted_message;

static posted_message queue[QUEUE_SIZE];
static int head, count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t posted = PTHREAD_COND_INITIALIZER;

/* Frees a BSTR; part of Mono's runtime. */
extern void mono_free_bstr(void *bstr);

int RtlMoveMemory(void *destination, const void *source, int length)
{
	memmove(destination, source, (size_t)length);
	return 0;
}

intptr_t PostMessage(void *hwnd, unsigned int msg, void *wparam, void *lparam)
{
	int ok;
	pthread_mutex_lock(&lock);
	ok = count < QUEUE_SIZE;
	if (ok) {
		queue[(head + count) % QUEUE_SIZE].hwnd = hwnd;
		queue[(head + count) % QUEUE_SIZE].msg = msg;
		count++;
		pthread_cond_signal(&posted);
	}
	pthread_mutex_unlock(&lock);
	return ok;
}

/* Takes the oldest posted message, waiting at most timeoutMs for one. Returns 0 on timeout. */
int WaitPostedMessage(void **hwnd, unsigned int *msg, int timeoutMs)
{
	struct timespec deadline;
	int result = 0;
	clock_gettime(CLOCK_REALTIME, &deadline);
	deadline.tv_sec += timeoutMs / 1000;
	deadline.tv_nsec += (long)(timeoutMs % 1000) * 1000000L;
	if (deadline.tv_nsec >= 1000000000L) {
		deadline.tv_sec++;
		deadline.tv_nsec -= 1000000000L;
	}
	pthread_mutex_lock(&lock);
	while (count == 0 && result != ETIMEDOUT)
		result = pthread_cond_timedwait(&posted, &lock, &deadline);
	if (count > 0) {
		*hwnd = queue[head].hwnd;
		*msg = queue[head].msg;
		head = (head + 1) % QUEUE_SIZE;
		count--;
		result = 1;
	} else {
		result = 0;
	}
	pthread_mutex_unlock(&lock);
	return result;
}

unsigned int VariantClear(void *variant)
{
	unsigned short vt = *(unsigned short *)variant;
	void **value = (void **)((char *)variant + 8);
	if (vt == VT_BSTR && *value != NULL)
		mono_free_bstr(*value);
	else if ((vt == VT_DISPATCH || vt == VT_UNKNOWN) && *value != NULL)
		(*(unsigned int (***)(void *))*value)[2](*value); /* IUnknown::Release */
	memset(variant, 0, 16);
	return 0;
}
