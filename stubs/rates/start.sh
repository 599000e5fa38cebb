#!/usr/bin/env bash
# Stand-in for the rate pages: starts proxy.py on 127.0.0.1 unless it already answers, and prints
# the value for the http_proxy setting.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
proxy="http://127.0.0.1:${RATES_PORT:-3128}"
if ! curl -sf -o /dev/null -x "$proxy" http://www.boc.cn/sourcedb/whpj/; then
    nohup python3 "$here/proxy.py" "${RATES_PORT:-3128}" >/dev/null 2>&1 &
    for _ in $(seq 50); do curl -sf -o /dev/null -x "$proxy" http://www.boc.cn/sourcedb/whpj/ && break; sleep 0.1; done
fi
echo "$proxy"
