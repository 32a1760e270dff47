// Waits for the local Parse Server; while its class Shair is empty, seeds it with the poems the app
// bundles (Shair.json) under their objectIds, as the hosted server held them.
const fs = require('fs');
const path = require('path');

const url = process.env.PARSE_SERVER_URL + '/classes/Shair';
const headers = {
  'X-Parse-Application-Id': 'YOUR_BACK4APP_APPLICATION_ID',
  'X-Parse-Windows-Key': 'YOUR_BACK4APP_DOTNET_KEY',
  'Content-Type': 'application/json'
};

async function count() {
  for (let tries = 0; tries < 120; tries++) {
    try {
      const answer = await (await fetch(url + '?count=1&limit=0', { headers })).json();
      if (answer.count !== undefined) return answer.count;
    } catch (e) {
      // not up yet
    }
    await new Promise(resolve => setTimeout(resolve, 500));
  }
  throw new Error('the Parse Server did not come up; see stubs/parse-server/data/parse-server.log');
}

async function main() {
  if (await count() > 0) return;
  const file = path.join(__dirname, '../../001_PoetryStandard/src/Views/Shair.json');
  for (const poem of JSON.parse(fs.readFileSync(file, 'utf8')).results) {
    const answer = await fetch(url, { method: 'POST', headers, body: JSON.stringify(poem) });
    if (!answer.ok) throw new Error(await answer.text());
  }
}

main().catch(e => { console.error(e.message); process.exit(1); });
