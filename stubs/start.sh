#!/usr/bin/env bash
# Starts Clitch on this machine, on the current DISPLAY, with the stand-ins from stubs/: the
# Twitch stand-in server (API, pictures, chat and update server), at whose addresses the built
# program's config is pointed, and the Streamlink and user32 stand-ins that the build lays out.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
bin="$root/src/bin/Debug/net48"
http_port=${TWITCH_STANDIN_HTTP_PORT:-8750}
export TWITCH_STANDIN_URL="http://127.0.0.1:$http_port/"

[ -f "$bin/Clitch.exe" ] || dotnet build "$root/src/Clitch.csproj" -nologo -v quiet
python3 "$root/stubs/twitch/twitch.py" --data "${TWITCH_STANDIN_DATA:-$root/stubs/twitch/data.json}" --http-port "$http_port" --irc-port 6667 &
server=$!
trap 'kill $server' EXIT

python3 - "$bin/Clitch.exe.config" "$TWITCH_STANDIN_URL" <<'PY'
import re, sys
config, base = sys.argv[1], sys.argv[2]
addresses = {"UpdateUrl": base + "update/", "TwitchApiUrl": base + "kraken/", "TwitchBadgesUrl": base + "badges/",
             "TwitchStaticContentUrl": base + "static/", "TwitchChatServer": "127.0.0.1"}
text = open(config, encoding="utf-8").read()
for name, value in addresses.items():
    text = re.sub(r'(<setting name="%s" serializeAs="String">\s*<value>)[^<]*' % name, lambda m: m[1] + value, text)
open(config, "w", encoding="utf-8").write(text)
PY

mono "$bin/Clitch.exe" "$@" || true
# The updater may end Clitch and start it again: the stand-ins stay while any of them runs.
while pgrep -f 'Clitch(\.Updater\.[0-9a-f]+)?\.exe' >/dev/null; do sleep 2; done
