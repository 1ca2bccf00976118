/*
 * Stand-in for the TUSB-0224ADM board and its driver DLL (TUSB0224ADM.DLL), used on Linux/Mono in
 * place of them. It also supplies the kernel32 LoadLibrary/GetProcAddress/FreeLibrary that
 * TlInterface imports, so it is loaded with LD_PRELOAD:
 *
 *   gcc -shared -fPIC -O2 -o stubs/libtusb0224adm.so stubs/tusb0224adm.c -lpthread -lm
 *   LD_PRELOAD=$PWD/stubs/libtusb0224adm.so mono ...
 *
 * LoadLibrary gives a handle only for "TUSB0224ADM.DLL" (any case); the other driver DLLs are
 * reported missing, as on a PC without them.
 *
 * Signal: per channel a sine, set by the environment variable TUSB0224ADM_SIGNAL, read at every
 * Smpl_Start:   TUSB0224ADM_SIGNAL="A0:F0,A1:F1"   (A = amplitude in V, F = frequency in Hz;
 * '.' as decimal point). Default "1.0:5,0.5:2" = ch0 1.0 V 5 Hz, ch1 0.5 V 2 Hz. A missing
 * entry keeps its default. Every board (serial number) gives the same two channels.
 * Sample i of a channel is A*sin(2*pi*F*i/rate), i = 0 at the start of sampling, as a signed
 * 24-bit code; Calib_Val returns offset 0 and LSB 10/2^23 V (full scale +-10 V) for every range,
 * so code * LSB gives back the volts (within 0.6 uV) whatever range is set.
 * rate = base clock of Ad_IntClock's sel (0..15, same table as TlDevice.GetSampFreqBt0224)
 * / (div + 1); sel >= 16 (external clock) gives no samples. Samples become due in real time
 * from the start (monotonic clock); Smpl_Status reports status 3 while sampling (never 4,
 * no overflow) and the count not yet read; Smpl_Data hands out at most the requested count.
 */
#define _GNU_SOURCE
#include <locale.h>
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

#define LSBV (10.0 / 8388608.0)
#define NBOARD 8

typedef struct
{
    int used, running;
    char serial[64];
    double rate, amp[2], freq[2];
    struct timespec t0;
    uint64_t due_at_stop, rd[2];
    uint8_t sens[2], couple[2], gain[2];
} board_t;

static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;
static board_t boards[NBOARD];
static const double base_clk[16] = { 512000.0, 256000.0, 128000.0, 64000.0, 400000.0, 200000.0,
    100000.0, 50000.0, 352864.875, 176432.4375, 88216.21875, 44108.109375, 384000.0, 192000.0,
    96000.0, 48000.0 };

/* board of a serial number (created on first use); call with mtx held */
static board_t *brd(const char *serial)
{
    int i;
    if (serial == NULL) serial = "";
    for (i = 0; i < NBOARD; i++)
        if (boards[i].used && strcmp(boards[i].serial, serial) == 0) return &boards[i];
    for (i = 0; i < NBOARD; i++)
        if (!boards[i].used)
        {
            board_t *b = &boards[i];
            memset(b, 0, sizeof *b);
            b->used = 1;
            strncpy(b->serial, serial, sizeof b->serial - 1);
            b->rate = 1000.0;
            b->gain[0] = b->gain[1] = 2;
            return b;
        }
    return &boards[NBOARD - 1];
}

/* samples produced since the start */
static uint64_t due(board_t *b)
{
    struct timespec t;
    if (!b->running) return b->due_at_stop;
    clock_gettime(CLOCK_MONOTONIC, &t);
    double s = (t.tv_sec - b->t0.tv_sec) + (t.tv_nsec - b->t0.tv_nsec) * 1e-9;
    return (uint64_t)(s * b->rate);
}

static void start(board_t *b)
{
    static locale_t cloc;
    const char *p = getenv("TUSB0224ADM_SIGNAL");
    char *e;
    int ch;
    b->amp[0] = 1.0; b->freq[0] = 5.0; b->amp[1] = 0.5; b->freq[1] = 2.0;
    if (!cloc) cloc = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
    for (ch = 0; p != NULL && *p && ch < 2; ch++)
    {
        double a = strtod_l(p, &e, cloc);
        if (e != p) b->amp[ch] = a;
        p = e;
        if (*p == ':')
        {
            double f = strtod_l(++p, &e, cloc);
            if (e != p) b->freq[ch] = f;
            p = e;
        }
        while (*p && *p != ',') p++;
        if (*p == ',') p++;
    }
    clock_gettime(CLOCK_MONOTONIC, &b->t0);
    b->rd[0] = b->rd[1] = 0;
    b->running = 1;
}

static int32_t code(board_t *b, int ch, uint64_t i)
{
    double c = nearbyint(b->amp[ch] * sin(2.0 * M_PI * b->freq[ch] * (double)i / b->rate) / LSBV);
    if (c > 8388607.0) c = 8388607.0;
    if (c < -8388608.0) c = -8388608.0;
    return (int32_t)c;
}

#define LOCKED(stmt) do { pthread_mutex_lock(&mtx); stmt; pthread_mutex_unlock(&mtx); } while (0)

uint32_t TUSB0224ADM_Connect(const char *s) { LOCKED(brd(s)); return 0; }
uint32_t TUSB0224ADM_DisConnect(const char *s) { (void)s; return 0; }
uint32_t TUSB0224ADM_SyncMode(const char *s, uint8_t mode) { (void)s; (void)mode; return 0; }
uint32_t TUSB0224ADM_SyncAdj(const char *s, uint8_t com) { (void)s; (void)com; return 0; }
uint32_t TUSB0224ADM_Dio_In(const char *s, uint8_t *d) { (void)s; *d = 0; return 0; }
uint32_t TUSB0224ADM_Dio_Out(const char *s, uint8_t d) { (void)s; (void)d; return 0; }
uint32_t TUSB0224ADM_Smpl_TrgLevel(const char *s, uint8_t sel, uint8_t ain, int32_t l1, int32_t l2)
{
    (void)s; (void)sel; (void)ain; (void)l1; (void)l2;
    return 0;
}

uint32_t TUSB0224ADM_Calib_Val(const char *s, uint8_t ch, int32_t *offset, double *lsbv)
{
    int i;
    (void)s;
    if (ch > 1) return 1;
    for (i = 0; i < 9; i++) offset[i] = 0;
    for (i = 0; i < 6; i++) lsbv[i] = LSBV;
    return 0;
}

uint32_t TUSB0224ADM_Ad_IntClock(const char *s, uint8_t sel, uint32_t div, uint8_t filter)
{
    (void)filter;
    LOCKED(brd(s)->rate = sel < 16 ? base_clk[sel] / (div + 1.0) : 0.0);
    return 0;
}

uint32_t TUSB0224ADM_Ad_Input(const char *s, uint8_t ch, uint8_t sens, uint8_t couple, uint8_t gain)
{
    board_t *b;
    if (ch > 1) return 1;
    LOCKED(b = brd(s); b->sens[ch] = sens; b->couple[ch] = couple; b->gain[ch] = gain);
    return 0;
}

uint32_t TUSB0224ADM_Ad_InputChk(const char *s, uint8_t ch, uint8_t *sens, uint8_t *couple, uint8_t *gain)
{
    board_t *b;
    if (ch > 1) return 1;
    LOCKED(b = brd(s); *sens = b->sens[ch]; *couple = b->couple[ch]; *gain = b->gain[ch]);
    return 0;
}

/* bound but never called by the program */
uint32_t TUSB0224ADM_Ad_Sample(const char *s, int32_t *data) { (void)s; data[0] = data[1] = 0; return 0; }

uint32_t TUSB0224ADM_Smpl_Start(const char *s, uint32_t pre, uint8_t chsel)
{
    (void)pre; (void)chsel;
    LOCKED(start(brd(s)));
    return 0;
}

uint32_t TUSB0224ADM_Smpl_SoftTrigger(const char *s) { LOCKED(start(brd(s))); return 0; }

uint32_t TUSB0224ADM_Smpl_Stop(const char *s)
{
    board_t *b;
    LOCKED(b = brd(s); if (b->running) { b->due_at_stop = due(b); b->running = 0; });
    return 0;
}

uint32_t TUSB0224ADM_Smpl_Status(const char *s, uint8_t ch, uint8_t *status, uint32_t *len)
{
    static const struct timespec usb = { 0, 100000 };   /* a USB round trip, keeps the poll loop from spinning */
    board_t *b;
    if (ch > 1) return 1;
    nanosleep(&usb, NULL);
    LOCKED(b = brd(s); *status = b->running ? 3 : 0; *len = (uint32_t)(due(b) - b->rd[ch]));
    return 0;
}

uint32_t TUSB0224ADM_Smpl_Data(const char *s, uint8_t ch, int32_t *data, uint32_t *len)
{
    board_t *b;
    uint32_t n, k;
    if (ch > 1) return 1;
    pthread_mutex_lock(&mtx);
    b = brd(s);
    n = (uint32_t)(due(b) - b->rd[ch]);
    if (n > *len) n = *len;
    for (k = 0; k < n; k++) data[k] = code(b, ch, b->rd[ch] + k);
    b->rd[ch] += n;
    *len = n;
    pthread_mutex_unlock(&mtx);
    return 0;
}

/* kernel32 stand-ins for TlInterface.LoadLib/FreeLib */
void *LoadLibrary(const char *name)
{
    return (name != NULL && strcasecmp(name, "TUSB0224ADM.DLL") == 0) ? (void *)boards : NULL;
}

void *GetProcAddress(void *h, const char *name)
{
    static const struct { const char *n; void *f; } fn[] = {
        { "TUSB0224ADM_Connect", (void *)TUSB0224ADM_Connect },
        { "TUSB0224ADM_DisConnect", (void *)TUSB0224ADM_DisConnect },
        { "TUSB0224ADM_Calib_Val", (void *)TUSB0224ADM_Calib_Val },
        { "TUSB0224ADM_Dio_In", (void *)TUSB0224ADM_Dio_In },
        { "TUSB0224ADM_Dio_Out", (void *)TUSB0224ADM_Dio_Out },
        { "TUSB0224ADM_SyncMode", (void *)TUSB0224ADM_SyncMode },
        { "TUSB0224ADM_SyncAdj", (void *)TUSB0224ADM_SyncAdj },
        { "TUSB0224ADM_Ad_Sample", (void *)TUSB0224ADM_Ad_Sample },
        { "TUSB0224ADM_Ad_IntClock", (void *)TUSB0224ADM_Ad_IntClock },
        { "TUSB0224ADM_Ad_Input", (void *)TUSB0224ADM_Ad_Input },
        { "TUSB0224ADM_Ad_InputChk", (void *)TUSB0224ADM_Ad_InputChk },
        { "TUSB0224ADM_Smpl_TrgLevel", (void *)TUSB0224ADM_Smpl_TrgLevel },
        { "TUSB0224ADM_Smpl_Start", (void *)TUSB0224ADM_Smpl_Start },
        { "TUSB0224ADM_Smpl_Stop", (void *)TUSB0224ADM_Smpl_Stop },
        { "TUSB0224ADM_Smpl_Status", (void *)TUSB0224ADM_Smpl_Status },
        { "TUSB0224ADM_Smpl_Data", (void *)TUSB0224ADM_Smpl_Data },
        { "TUSB0224ADM_Smpl_SoftTrigger", (void *)TUSB0224ADM_Smpl_SoftTrigger },
    };
    size_t i;
    if (h != (void *)boards || name == NULL) return NULL;
    for (i = 0; i < sizeof fn / sizeof fn[0]; i++)
        if (strcmp(fn[i].n, name) == 0) return fn[i].f;
    return NULL;
}

int32_t FreeLibrary(void *h) { return h == (void *)boards; }
