/* Stand-in for the native billing library the game reaches by DllImport("sfunityoffline").
 * No payment service is rebuilt: pay answers unpaid ("1") unless a test's own call to
 * sfunityoffline_set_paid asked for the paid answer ("0"). Answers go back through the function
 * that the context pointer (the current activity's raw object) stands for: UnitySendMessage. */
#include <stdio.h>
#include <stdlib.h>

typedef void (*send_message)(const char *game_object, const char *method, const char *message);

static int paid = 0;

void sfunityoffline_set_paid(int value) { paid = value; }

void pay(void *context, const char *id, const char *game_object, const char *method)
{
    (void)id;
    ((send_message)context)(game_object, method, paid ? "0" : "1");
}

/* The player confirmed the exit dialog. */
void onExitWithUI(void *context, const char *game_object, const char *listener)
{
    ((send_message)context)(game_object, listener, "0");
}

void onExit(void *context)
{
    (void)context;
    fflush(stdout);
    exit(0);
}

void viewMoreGames(void *context)
{
    (void)context;
    printf("billing viewMoreGames\n");
    fflush(stdout);
}
