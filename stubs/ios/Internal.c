/* Stand-in for the iOS native plugin functions the C# imports from "__Internal": the iCloud key-value store
   (kept in memory), the Game Center leaderboard screens and the share sheet (printed).
   Built with -nostartfiles: a C function named _init clashes with the C runtime's own. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

struct entry {
	char *key;
	char *value;
	struct entry *next;
};

static struct entry *store;

static struct entry *find(const char *key)
{
	struct entry *e;
	for (e = store; e; e = e->next)
		if (strcmp(e->key, key) == 0)
			return e;
	return NULL;
}

/* iCloud is available */
int _init(void)
{
	return 1;
}

void _setString(const char *key, const char *value)
{
	struct entry *e = find(key);
	if (!e) {
		e = malloc(sizeof *e);
		e->key = strdup(key);
		e->next = store;
		store = e;
	} else {
		free(e->value);
	}
	e->value = strdup(value);
}

/* malloc'd: the .NET marshaller frees the returned string */
char *_getString(const char *key)
{
	struct entry *e = find(key);
	return strdup(e ? e->value : "");
}

void _showLeaderboards(void)
{
	printf("Game Center: leaderboards screen shown\n");
	fflush(stdout);
}

void _showLeaderboard(const char *leaderboardID)
{
	printf("Game Center: leaderboard %s shown\n", leaderboardID);
	fflush(stdout);
}

void _shareText(const char *subject, const char *text)
{
	printf("iOS share sheet: \"%s\" \"%s\"\n", subject, text);
	fflush(stdout);
}

void _shareTextAndImage(const char *subject, const char *text, const char *path)
{
	printf("iOS share sheet: \"%s\" \"%s\" with image %s\n", subject, text, path);
	fflush(stdout);
}
